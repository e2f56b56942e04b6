using System;
using System.Collections.Generic;
using System.Xml;
using Veltafen.Quests;

namespace Veltafen.DataResources
{
	/// <summary>
	/// Reads each &lt;owner id name texture nightmare_texture/&gt; of quests_info.
	/// </summary>
	public class OwnerDataReader : IXmlReader<OwnerData>
	{
		public List<OwnerData> Read(XmlNode parent)
		{
			List<OwnerData> list = new List<OwnerData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "owner")
				{
					list.Add(new OwnerData(node.GetStringAttribute("id"), node.GetStringAttribute("name"),
					                       node.GetStringAttribute("texture"), node.GetStringAttribute("nightmare_texture")));
				}
			}
			return list;
		}
	}

	/// <summary>
	/// Reads each &lt;entry id name texture text page/&gt; of the journal.
	/// </summary>
	public class JournalEntryDataReader : IXmlReader<JournalEntryData>
	{
		public List<JournalEntryData> Read(XmlNode parent)
		{
			List<JournalEntryData> list = new List<JournalEntryData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "entry")
				{
					list.Add(new JournalEntryData(node.GetStringAttribute("id"), node.GetStringAttribute("name"),
					                              node.GetStringAttribute("texture"), node.GetStringAttribute("text"), node.GetIntAttribute("page")));
				}
			}
			return list;
		}
	}

	/// <summary>
	/// Reads each &lt;objective id name type element_id texture reward_text/&gt;; type is an ObjectiveType name.
	/// </summary>
	public class ObjectiveDataReader : IXmlReader<ObjectiveData>
	{
		public List<ObjectiveData> Read(XmlNode parent)
		{
			List<ObjectiveData> list = new List<ObjectiveData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "objective")
				{
					list.Add(new ObjectiveData(node.GetStringAttribute("id"), node.GetStringAttribute("name"),
					                           (ObjectiveType)Enum.Parse(typeof(ObjectiveType), node.GetStringAttribute("type")),
					                           node.GetStringAttribute("element_id"), node.GetStringAttribute("texture"),
					                           node.GetStringAttribute("reward_text")));
				}
			}
			return list;
		}
	}
}
