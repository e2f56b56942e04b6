/*
 * Reads effect children into FoodEffectData, taking the id as a FoodEffect name or number and the
 * value and tag as integers. Other children are skipped, and a missing or malformed attribute
 * throws, which ends the read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlFoodEffectDataReader : IXmlReader<FoodEffectData>
	{
		public XmlFoodEffectDataReader () {}
		
		public List<FoodEffectData> Read(XmlNode parent) {
			List<FoodEffectData> ress = new List<FoodEffectData> ();

			foreach (XmlNode effects in parent.ChildNodes) {
				if(effects.Name == "effect")
				{
					FoodEffect effect = (FoodEffect)Enum.Parse(typeof(FoodEffect), effects.Attributes["id"].Value);
					int val = int.Parse(effects.Attributes["value"].Value);
					int tag = int.Parse(effects.Attributes["tag"].Value);

					ress.Add(new FoodEffectData(effect, val, tag));
				}
			}

			return ress;
		}
	}
}
