using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	/// <summary>
	/// Reads each &lt;tool id name effect description silver gold icon_path texture/&gt;, as the food reader
	/// does; effect must be a ToolEffect name.
	/// </summary>
	public class XmlToolReader : IXmlReader<ToolData>
	{
		public List<ToolData> Read(XmlNode parent)
		{
			List<ToolData> tools = new List<ToolData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "tool")
				{
					tools.Add(new ToolData(node.GetStringAttribute("id"),
					                       node.GetStringAttribute("name"),
					                       (ToolEffect)Enum.Parse(typeof(ToolEffect), node.GetStringAttribute("effect")),
					                       node.GetIntAttribute("silver"),
					                       node.GetIntAttribute("gold"),
					                       node.GetStringAttribute("description"),
					                       node.GetStringAttribute("icon_path"),
					                       node.GetStringAttribute("texture")));
				}
			}
			return tools;
		}
	}
}
