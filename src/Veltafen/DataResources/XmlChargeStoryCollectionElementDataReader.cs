/*
 * Turns the citem children of one XML node into charge item data, in document order, and skips
 * every other child.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	/// <summary>
	/// Reads each &lt;citem id name description silver gold icon_path texture/&gt;; every attribute is required.
	/// </summary>
	public class XmlChargeStoryCollectionElementDataReader : IXmlReader<ChargeStoryCollectionElementData>
	{
		public List<ChargeStoryCollectionElementData> Read(XmlNode parent)
		{
			List<ChargeStoryCollectionElementData> items = new List<ChargeStoryCollectionElementData>();
			// Only direct children are read; citem nodes nested deeper are not reached.
			foreach (XmlNode node in parent.ChildNodes)
			{
				// The tag name must match exactly, including case.
				if (node.Name == "citem")
				{
					// The attribute values are passed in the constructor's order: id, name,
					// description, silver, gold, icon path, texture.
					items.Add(new ChargeStoryCollectionElementData(node.GetStringAttribute("id"),
					                                               node.GetStringAttribute("name"),
					                                               node.GetStringAttribute("description"),
					                                               node.GetIntAttribute("silver"),
					                                               node.GetIntAttribute("gold"),
					                                               node.GetStringAttribute("icon_path"),
					                                               node.GetStringAttribute("texture")));
				}
			}
			return items;
		}
	}
}
