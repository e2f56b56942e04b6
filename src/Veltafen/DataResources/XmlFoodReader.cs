/*
 * Builds FoodData from each child named food, in document order, and ignores all other children.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.DataResources {
	public class XmlFoodReader : IXmlReader<FoodData> {
		public List<FoodData> Read(XmlNode parent) {
			List<FoodData> foods = new List<FoodData>();
			
			foreach(XmlNode node in parent.ChildNodes) {
				if(node.Name == "food") {
					// Every attribute read here is required; a missing one throws
					// NullReferenceException.
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					// The effect must exactly match a FoodEffect member name, or Enum.Parse throws
					// ArgumentException and the whole read ends.
					FoodEffect effect = (FoodEffect)Enum.Parse(typeof(FoodEffect), node.Attributes["effect"].Value);
					string description = node.Attributes["description"].Value;
					int silver = int.Parse(node.Attributes["silver"].Value);
					int gold = int.Parse(node.Attributes["gold"].Value);
					string icon_path = node.Attributes["icon_path"].Value;
					string texture = node.Attributes["texture"].Value;
					
					// The constructor takes silver and gold before the description, unlike the
					// read order above, so keep the positions aligned when adding fields.
					FoodData food = new FoodData(id,
					                             name,
					                             effect,
					                             silver,
					                             gold,
					                             description,
					                             icon_path,
					                             texture);
					foods.Add(food);
				}
			}
			
			return foods;
		}
	}
}
