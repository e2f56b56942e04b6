/*
 * Reads effect children into BonusEffectData, taking the id as a BonusEffect name or number and
 * the value and tag as integers. Other children are skipped, and a missing or malformed attribute
 * throws, which ends the read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlBonusEffectDataReader : IXmlReader<BonusEffectData>
	{
		public XmlBonusEffectDataReader () {}
		
		public List<BonusEffectData> Read(XmlNode parent) {
			List<BonusEffectData> ress = new List<BonusEffectData> ();

			foreach (XmlNode effects in parent.ChildNodes) {
				if(effects.Name == "effect")
				{
					BonusEffect effect = (BonusEffect)Enum.Parse(typeof(BonusEffect), effects.Attributes["id"].Value);
					int val = int.Parse(effects.Attributes["value"].Value);
					int tag = int.Parse(effects.Attributes["tag"].Value);

					ress.Add(new BonusEffectData(effect, val, tag));
				}
			}

			return ress;
		}
	}
}
