/*
 * Reads store data of one kind, chosen by the node name given to the constructor. The weapon name
 * builds WeaponData and the item name builds ChargeElementData from matching children. The citem
 * name hands the parent to the story collection reader and converts its list. Any other node name
 * returns null rather than an empty list, so callers must handle both.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.DataResources {
	public class XmlDifferentReader : IXmlReader<DifferentData> {
		private string nodeName;
		
		public XmlDifferentReader(string nodeName) {
			this.nodeName = nodeName;
		}
		
		public List<DifferentData> Read(XmlNode parent) {
			List<DifferentData> storeElements = new List<DifferentData>();
			
			// The branch depends only on the constructor argument, so one reader instance always
			// parses the same kind; children whose name differs from it are skipped.
			if(this.nodeName == "weapon") {
				foreach(XmlNode node in parent.ChildNodes) {
					if(node.Name == this.nodeName) {
						string id = node.Attributes["id"].Value;
						string name = node.Attributes["name"].Value;
						string description = node.Attributes["description"].Value;
						// The effect is parsed case-sensitively into WeaponEffect and throws on
						// unknown names, whereas the item branch keeps the effect as a raw string.
						WeaponEffect effect = (WeaponEffect)Enum.Parse(typeof(WeaponEffect), node.Attributes["effect"].Value);
						int silver = int.Parse(node.Attributes["silver"].Value);
						int gold = int.Parse(node.Attributes["gold"].Value);
						string icon_path = node.Attributes["icon_path"].Value;
						string invitation = node.Attributes["invitation"].Value;
						string texture = node.Attributes["texture"].Value;
						// prob is parsed with the invariant culture, so 0.25 reads the same under
						// any locale; a missing attribute throws NullReferenceException.
						float prob = float.Parse(node.Attributes["prob"].Value, System.Globalization.CultureInfo.InvariantCulture);
						
						WeaponData di = new WeaponData(id,
						                               name,
						                               description,
						                               effect,
						                               silver,
						                               gold,
						                               icon_path,
						                               invitation,
						                               texture,
						                               prob);
						
	                    storeElements.Add(di);
					}
				}
				
				return storeElements;
			} else if(this.nodeName == "citem") {
				List<ChargeStoryCollectionElementData> storyElements = new XmlChargeStoryCollectionElementDataReader().Read(parent);
				// Converts the story list to DifferentData through ToType, so the caller gets the
				// same list type as from the other branches.
				return storyElements.ToType<ChargeStoryCollectionElementData, DifferentData>();
			} else if(this.nodeName == "item") {
				foreach(XmlNode node in parent.ChildNodes) {
					if(node.Name == this.nodeName) {
						string id = node.Attributes["id"].Value;
						string name = node.Attributes["name"].Value;
						string description = node.Attributes["description"].Value;
						string effect = node.Attributes["effect"].Value;
						int silver = int.Parse(node.Attributes["silver"].Value);
						int gold = int.Parse(node.Attributes["gold"].Value);
						string icon_path = node.Attributes["icon_path"].Value;
						string texture = node.Attributes["texture"].Value;
						float prob = float.Parse(node.Attributes["prob"].Value, System.Globalization.CultureInfo.InvariantCulture);
						
						// The argument order differs from the weapon constructor: here the effect
						// comes before the description.
						ChargeElementData el = new ChargeElementData(id,
						                                             name,
						                                             effect,
						                                             description,
						                                             silver,
						                                             gold,
						                                             icon_path,
						                                             texture,
						                                             prob);
						
	                    storeElements.Add(el);
					}
				}
				
				return storeElements;
			}
			
			return null;
		}
	}
}
