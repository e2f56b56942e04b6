/*
 * Parses collections in two levels. Each collection node supplies an id, a name key and a texture
 * path. Its elements, charge_elements and rewards children are handed to
 * XmlCollectionElementsReader, XmlChargeInfoReader and RewardsReader. The element reader also
 * gathers each element's location infos from locations/location nodes. A missing attribute or an
 * unparsable value anywhere throws and stops the whole read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlCollectionReader:IXmlReader<CollectionData>
	{
		public XmlCollectionReader ()
		{
		}
		
		public List<CollectionData> Read(XmlNode parent) {
			List<CollectionData> ress = new List<CollectionData> ();
			foreach (XmlNode collNode in parent.ChildNodes) {
				if (collNode.Name == "collection") {
					string id = collNode.Attributes ["id"].Value;
					string name = collNode.Attributes ["name"].Value;
					string texturePath = collNode.Attributes["texture"].Value;
					// Each of the three lists stays null when its child node is absent, and
					// CollectionData stores that null unchanged. If a child appears twice, the
					// later one replaces the earlier.
					List<CollectionElementData> elements = null;

					List<ChargeElementInfo> chargeElements = null;
					List<Reward> rewards = null;

					foreach(XmlNode elementDatas in collNode.ChildNodes) {
						if(elementDatas.Name == "elements"){
							elements = new XmlCollectionElementsReader().Read(elementDatas);
						}

						if(elementDatas.Name == "charge_elements") {
							chargeElements = new XmlChargeInfoReader().Read(elementDatas);
                        }

                        if (elementDatas.Name == "rewards")
                        {
                            rewards = new RewardsReader().Read(elementDatas);
                        }
					}
					ress.Add (new CollectionData (id ,name,texturePath, elements, chargeElements, rewards));
				}
			}
			return ress;
		}
	}

	public class XmlCollectionElementsReader:IXmlReader<CollectionElementData>
	{
		public XmlCollectionElementsReader ()
		{
		}
		
        public List<CollectionElementData> Read(XmlNode parent)
        {
            List<CollectionElementData> ress = new List<CollectionElementData>();
            foreach (XmlNode elNode in parent.ChildNodes)
            {
                if (elNode.Name == "element")
                {
                    string elementId = elNode.Attributes["id"].Value;
                    string nameId = elNode.Attributes["name"].Value;
                    string texturePath = elNode.Attributes["texture"].Value;
                    // Starts empty rather than null, so an element without a locations node still
                    // answers ExistLocationInfo with false.
                    List<CollectionElementLocationInfo> lInfos = new List<CollectionElementLocationInfo>();

                    // Several locations nodes all add to this same list, in document order.
                    foreach(XmlNode locationNode in elNode.ChildNodes) {
                        if(locationNode.Name == "locations") {
                            foreach(XmlNode locInfoNode in locationNode.ChildNodes) {
                                if(locInfoNode.Name == "location") {
                                   int locId = int.Parse(locInfoNode.Attributes["id"].Value);
                                   // min_rank must be a LocationRank name; prob goes through
                                   // float.Parse under the invariant culture, so "0.5" reads the
                                   // same on every locale.
                                   LocationRank minRank = (LocationRank)Enum.Parse(typeof(LocationRank), locInfoNode.Attributes["min_rank"].Value);
                                   float prob = float.Parse(locInfoNode.Attributes["prob"].Value, System.Globalization.CultureInfo.InvariantCulture);
                                   lInfos.Add(new CollectionElementLocationInfo(locId, minRank, prob));
                                }
                            }
                        }
                    }
                    ress.Add(new CollectionElementData(elementId, nameId, texturePath, lInfos));
                }
            }
            return ress;
        }
    }

	public class XmlChargeInfoReader:IXmlReader<ChargeElementInfo>
	{
		public XmlChargeInfoReader ()
		{
		}
		
		public List<ChargeElementInfo> Read(XmlNode parent) {
			List<ChargeElementInfo> ress = new List<ChargeElementInfo> ();
			foreach (XmlNode elNode in parent.ChildNodes) {
				if (elNode.Name == "element") {
					// The store_id attribute becomes the info's id, which
					// ChargeElementInfo.GetData later resolves through the diff manager.
					string id = elNode.Attributes ["store_id"].Value;
					int count = int.Parse(elNode.Attributes["count"].Value);


						ress.Add (new ChargeElementInfo(id, count));

				}
			}
			return ress;
		}
	}
}
