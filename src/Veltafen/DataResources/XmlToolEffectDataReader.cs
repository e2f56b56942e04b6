/*
 * Reads effect children into ToolEffectData, taking the id as a ToolEffect name or number and the
 * value and tag as integers. Other children are skipped, and a missing or malformed attribute
 * throws, which ends the read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlToolEffectDataReader : IXmlReader<ToolEffectData>
	{
		public XmlToolEffectDataReader () {}
		
		public List<ToolEffectData> Read(XmlNode parent) {
			List<ToolEffectData> ress = new List<ToolEffectData> ();

			foreach (XmlNode effects in parent.ChildNodes) {
				if(effects.Name == "effect")
				{
					ToolEffect effect = (ToolEffect)Enum.Parse(typeof(ToolEffect), effects.Attributes["id"].Value);
					int val = int.Parse(effects.Attributes["value"].Value);
					int tag = int.Parse(effects.Attributes["tag"].Value);

					ress.Add(new ToolEffectData(effect, val, tag));
				}
			}

			return ress;
		}
	}
}
