/*
 * Builds the store catalogue from an XML text asset under Resources. Read walks the root's direct
 * children and hands each dollars, coins or offer node to its Add method. That method parses the
 * node's attributes and appends one store item to the shared result list. Other child names are
 * ignored, and items keep the order of their nodes in the file.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;
using Veltafen.DataResources;

public class XmlGameStoreDataReader {

	public XmlGameStoreDataReader () {
		
	}

	public List<GameStoreItem> Read(string path){

		XmlDocument xmlDocument = new XmlDocument ();

		// The path is relative to a Resources folder, without extension. A missing asset or a
		// non-text asset leaves textAsset null, and reading its text then throws.
		TextAsset textAsset = Resources.Load (path) as TextAsset;

		string XmlStrings = textAsset.text;

		// LoadXml throws on malformed text, so a bad file returns no list at all.
		xmlDocument.LoadXml (XmlStrings);

		// The document element is the root; a leading XML declaration or comment is passed over.
		XmlNode rootNode = xmlDocument.DocumentElement;

		List<GameStoreItem> result = new List<GameStoreItem> ();

		// Only direct children are read. The three name checks are independent and case-sensitive,
		// so a node named Coins is skipped.
		foreach (XmlNode node in rootNode.ChildNodes) {

			if (node.Name == "dollars") {
				AddDollarItemStore(node, result);
			}

			if (node.Name == "coins") {
				AddCoinItemStore(node, result);
			}

			if (node.Name == "offer") {
				AddOfferItemStore(node, result);
			}
		}

		return result;
	}


	public void AddDollarItemStore(XmlNode node , List<GameStoreItem> result) {

		// Every attribute here is required. A missing one makes the indexer return null and .Value
		// throw, and a parse failure throws too, which ends the whole Read.
		string id = node.Attributes["id"].Value;
		string storeId = node.Attributes["store_id"].Value;
		int baseCount = Int32.Parse(node.Attributes["base_count"].Value);
		int addition = Int32.Parse(node.Attributes["addition"].Value);
		int realPrice = Int32.Parse(node.Attributes["real_price"].Value);
		// pack_type must match a MoneyPackType name exactly, because this Enum.Parse overload is
		// case-sensitive; a numeric string is also accepted.
		MoneyPackType packType = (MoneyPackType)Enum.Parse(typeof(MoneyPackType),node.Attributes["pack_type"].Value);
		// Boolean.Parse takes true or false in any letter case; values such as 1 or yes throw.
		bool bestChoice = Boolean.Parse(node.Attributes["best_choice"].Value);
		bool mostPopular = Boolean.Parse(node.Attributes["most_popular"].Value);
		// is_stock stays an int, and the item treats any non-zero value as in stock.
		int isStock = Int32.Parse(node.Attributes["is_stock"].Value);
		int stockFactor = Int32.Parse(node.Attributes["stock_factor"].Value);

		result.Add(new DollarStoreItem (id, storeId, baseCount, addition, realPrice,packType, bestChoice, mostPopular,isStock,stockFactor));
	}

	/// <summary>
	/// Same attributes and parsing as the dollars node, but builds a CoinsStoreItem with the coins
	/// type.
	/// </summary>
	public void AddCoinItemStore(XmlNode node , List<GameStoreItem> result) {
		
		string id = node.Attributes["id"].Value;
		string storeId = node.Attributes["store_id"].Value;
		int baseCount = Int32.Parse(node.Attributes["base_count"].Value);
		int addition = Int32.Parse(node.Attributes["addition"].Value);
		int realPrice = Int32.Parse(node.Attributes["real_price"].Value);
		MoneyPackType packType = (MoneyPackType)Enum.Parse(typeof(MoneyPackType),node.Attributes["pack_type"].Value);
		bool bestChoice = Boolean.Parse(node.Attributes["best_choice"].Value);
		bool mostPopular = Boolean.Parse(node.Attributes["most_popular"].Value);
		int isStock = Int32.Parse(node.Attributes["is_stock"].Value);
		int stockFactor = Int32.Parse(node.Attributes["stock_factor"].Value);
		
		result.Add(new CoinsStoreItem (id, storeId, baseCount, addition, realPrice,packType, bestChoice, mostPopular,isStock,stockFactor));
	}

	/// <summary>
	/// The offer node is read through the attribute helper methods rather than the indexer. Its
	/// price is a float, and app_store_id becomes the item's store id.
	/// </summary>
	public void AddOfferItemStore(XmlNode packNode, List<GameStoreItem> result) {
		
		string id = packNode.GetStringAttribute ("id");
		string name = packNode.GetStringAttribute ("name");
		float productPrice = packNode.GetFloatAttribute ("price");
		string storeId = packNode.GetStringAttribute ("app_store_id");
		string texture = packNode.GetStringAttribute("texture");

		List<OfferElement> offerElements = new List<OfferElement>();

		// Only element children are read. The type is trimmed and lower-cased before the switch,
		// so type " Food " with count 3 becomes a FoodOfferElement of 3. An unknown type is logged
		// and left out, while the rest of the pack is kept.
		foreach (XmlNode node in packNode.ChildNodes) {

			if (node.Name == "element") {

				string element_id = node.GetStringAttribute("id");
				string type = node.GetStringAttribute("type");
				int count = node.GetIntAttribute("count");

				switch(type.Trim().ToLower()){

				case "tool":
					offerElements.Add(new ToolOfferElement(element_id,count));
					break;

				case "food":
					offerElements.Add(new FoodOfferElement(element_id,count));
					break;

				case "bonus":
					offerElements.Add(new BonusOfferElement(element_id,count));
					break;

				default :
					Debug.LogError("undefined offer type: " + type);
					break;
				}
			}
		}

		// The pack is created and appended even when no element was accepted.
		GameStoreItem result_item = new OfferPackStoreItem (id, name, productPrice, storeId, offerElements,texture);

		result.Add (result_item);
 	}


	/// <summary>
	/// Parses an offer node exactly as AddOfferItemStore does and appends the same kind of
	/// OfferPackStoreItem.
	/// </summary>
	public void AddOfferPackItemStore(XmlNode packNode, List<GameStoreItem> result) {
		
		string id = packNode.GetStringAttribute ("id");
		string name = packNode.GetStringAttribute ("name");
		float productPrice = packNode.GetFloatAttribute ("price");
		string storeId = packNode.GetStringAttribute ("app_store_id");
		string texture = packNode.GetStringAttribute("texture");

		List<OfferElement> offerElements = new List<OfferElement>();

		foreach (XmlNode node in packNode.ChildNodes) {
			
			if (node.Name == "element") {
				
				string element_id = node.GetStringAttribute("id");
				string type = node.GetStringAttribute("type");
				int count = node.GetIntAttribute("count");
				
				switch(type.Trim().ToLower()){
					
				case "tool":
					offerElements.Add(new ToolOfferElement(element_id,count));
					break;
					
				case "food":
					offerElements.Add(new FoodOfferElement(element_id,count));
					break;
					
				case "bonus":
					offerElements.Add(new BonusOfferElement(element_id,count));
					break;
					
				default :
					Debug.LogError("undefined offer type: " + type);
					break;
				}
			}
		}

		GameStoreItem result_item = new OfferPackStoreItem (id, name, productPrice, storeId, offerElements,texture);
 
		result.Add (result_item);
	}
}
