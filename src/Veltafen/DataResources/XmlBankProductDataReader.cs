/*
 * Turns each product child of the node into a BankProductData by parsing every attribute, and
 * skips other children. Enum.Parse expects a member name or number. bool.Parse expects true or
 * false in any letter case. is_stock is read as an integer, which IsStock later treats as true
 * when nonzero. Any missing or malformed attribute throws, and no partial list is returned.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources {
	public class XmlBankProductDataReader : IXmlReader<IBankProductData> {
		public XmlBankProductDataReader(){}

		public List<IBankProductData> Read(XmlNode parent){
			List<IBankProductData> ress = new List<IBankProductData>();
			foreach(XmlNode productNode in parent.ChildNodes) {
				if(productNode.Name == "product") {
					string id = productNode.Attributes["id"].Value;
					string storeId = productNode.Attributes["store_id"].Value;
					MoneyType moneyType = (MoneyType)Enum.Parse(typeof(MoneyType), productNode.Attributes["money_type"].Value);
					int baseCount = int.Parse(productNode.Attributes["base_count"].Value);
					int addition = int.Parse(productNode.Attributes["addition"].Value);
					int realPrice = int.Parse(productNode.Attributes ["real_price"].Value);
					MoneyPackType packType = (MoneyPackType)Enum.Parse(typeof(MoneyPackType), productNode.Attributes ["pack_type"].Value);
					bool bestChoice = bool.Parse(productNode.Attributes["best_choice"].Value);
					bool mostPopular = bool.Parse(productNode.Attributes["most_popular"].Value);
					int isStock = int.Parse(productNode.Attributes["is_stock"].Value);
					int stockFactor= int.Parse(productNode.Attributes["stock_factor"].Value);

					ress.Add(new BankProductData(id, storeId, moneyType, baseCount, addition, realPrice, packType, bestChoice, mostPopular, isStock, stockFactor));
				}
			}
			return ress;
		}
	}
}
