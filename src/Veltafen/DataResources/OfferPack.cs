using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// A special offer of the bank: a name key, a real price, the store's product id and the elements it gives.
	/// </summary>
	public class OfferPack
	{
		private string id;
		private string name;
		private float realPrice;
		private string appStoreId;
		private List<OfferElement> offerElements;
		private string texturePath;

		public OfferPack(string id, string name, float realPrice, string appStoreId, List<OfferElement> offerElements, string texturePath)
		{
			this.id = id;
			this.name = name;
			this.realPrice = realPrice;
			this.appStoreId = appStoreId;
			this.offerElements = offerElements;
			this.texturePath = texturePath;
		}

		public string GetId()
		{
			return id;
		}

		public string GetName()
		{
			return Localization.GetText(name);
		}

		public float GetRealPrice()
		{
			return realPrice;
		}

		public string GetAppStoreId()
		{
			return appStoreId;
		}

		public List<OfferElement> GetOfferElements()
		{
			return offerElements;
		}
	}

	/// <summary>
	/// The three offer groups of Data/special_offers.
	/// </summary>
	public class OfferPacksManager
	{
		private List<OfferPack> bankOffers;
		private List<OfferPack> toolOffers;
		private List<OfferPack> pauseOffers;

		public OfferPacksManager(List<OfferPack> bankOffers, List<OfferPack> toolOffers, List<OfferPack> pauseOffers)
		{
			this.bankOffers = bankOffers;
			this.toolOffers = toolOffers;
			this.pauseOffers = pauseOffers;
		}

		/// <summary>
		/// Null when the bank group is missing or has no offer with this id.
		/// </summary>
		public OfferPack GetBankOffer(string id)
		{
			return bankOffers == null ? null : bankOffers.Find(o => o.GetId() == id);
		}
	}

	/// <summary>
	/// Reads each &lt;offer id name price app_store_id texture&gt; with its &lt;element id type count/&gt; children,
	/// type being tool, food or bonus.
	/// </summary>
	public class XmlOffersReader : IXmlReader<OfferPack>
	{
		public List<OfferPack> Read(XmlNode parent)
		{
			List<OfferPack> offers = new List<OfferPack>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name != "offer")
				{
					continue;
				}
				List<OfferElement> elements = new List<OfferElement>();
				foreach (XmlNode element in node.ChildNodes)
				{
					if (element.Name != "element")
					{
						continue;
					}
					string id = element.GetStringAttribute("id");
					int count = element.GetIntAttribute("count");
					switch ((OfferElementType)System.Enum.Parse(typeof(OfferElementType), element.GetStringAttribute("type")))
					{
						case OfferElementType.tool: elements.Add(new ToolOfferElement(id, count)); break;
						case OfferElementType.food: elements.Add(new FoodOfferElement(id, count)); break;
						case OfferElementType.bonus: elements.Add(new BonusOfferElement(id, count)); break;
					}
				}
				offers.Add(new OfferPack(node.GetStringAttribute("id"), node.GetStringAttribute("name"),
				                         node.GetFloatAttribute("price"), node.GetStringAttribute("app_store_id"),
				                         elements, node.GetStringAttribute("texture")));
			}
			return offers;
		}
	}
}
