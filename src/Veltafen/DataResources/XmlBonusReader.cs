/*
 * Builds BonusData from bonus child elements, reading the required attributes and an optional
 * formula made of ingredient id and count entries.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.DataResources {
	public class XmlBonusReader : IXmlReader<BonusData>{
		public List<BonusData> Read(XmlNode parent) {
			List<BonusData> bonuses = new List<BonusData>();
			
			foreach(XmlNode node in parent.ChildNodes) {
				if(node.Name == "bonus") {
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					// Enum.Parse is case-sensitive here and throws ArgumentException if the effect
					// value is not the name of a BonusEffect member.
					BonusEffect effect = (BonusEffect)Enum.Parse(typeof(BonusEffect), node.Attributes["effect"].Value);
					string description = node.Attributes["description"].Value;
					// The invariant culture makes 2.5 parse the same on devices whose locale uses
					// a comma as the decimal separator. Silver and gold use int.Parse with the
					// current culture.
					float time = float.Parse(node.Attributes["time"].Value, System.Globalization.CultureInfo.InvariantCulture);
					int silver = int.Parse(node.Attributes["silver"].Value);
					int gold = int.Parse(node.Attributes["gold"].Value);
					string icon_path = node.Attributes["icon_path"].Value;
					string texture = node.Attributes["texture"].Value;
					
					// Stays null when there is no formula child; if there are several, the last
					// one parsed wins.
					BonusFormula formula = null;
					foreach(XmlNode ingredientsNode in node.ChildNodes) {
						if(ingredientsNode.Name == "formula") {
							formula = ParseFormulaNode(ingredientsNode);
						}
					}
					
					BonusData bonus = new BonusData(id,
					                                name,
					                                effect,
					                                description,
					                                time,
					                                silver,
					                                gold,
					                                icon_path,
					                                texture,
					                                formula);
					
	                bonuses.Add(bonus);
				}
			}
			
			return bonuses;
		}
		
		private BonusFormula ParseFormulaNode(XmlNode node) {
			List<BonusFormulaEntry> entries = new List<BonusFormulaEntry>();
			// Only children named ingredient become entries, in document order. A formula with no
			// ingredients yields an empty BonusFormula, not null.
			foreach(XmlNode n in node.ChildNodes) {
				if(n.Name == "ingredient") {
					
					string id = n.GetStringAttribute("id");
					int count = n.GetIntAttribute("count");
					
					entries.Add(new BonusFormulaEntry(id, count));
				} 
			}
			
			return new BonusFormula(entries);
		}
	}
}
