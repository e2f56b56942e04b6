/*
 * Builds StoryCollectionData from the collection children of one XML node, in document order,
 * giving each set its element pages and two picture pairs. Each element takes its set id from the
 * enclosing collection, not from its own attributes.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	/// <summary>
	/// Reads each &lt;collection id name chapter charge_item famehall_collected famehall_not_collected
	/// panel_collected panel_not_collected&gt; with its &lt;element id name texture/&gt; children; every attribute
	/// is required.
	/// </summary>
	public class XmlStoryCollectionsReader : IXmlReader<StoryCollectionData>
	{
		public List<StoryCollectionData> Read(XmlNode parent)
		{
			List<StoryCollectionData> collections = new List<StoryCollectionData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name != "collection")
				{
					continue;
				}
				// The id is read before the elements, so each page can carry the id of its set;
				// PlayerStoryCollectionManager later uses that id to find the page's set.
				string id = node.GetStringAttribute("id");
				List<StoryCollectionElementData> elements = new List<StoryCollectionElementData>();
				// An empty collection gives an empty list, and IsFullCollection treats such a set
				// as full because TrueForAll holds on an empty list.
				foreach (XmlNode el in node.ChildNodes)
				{
					if (el.Name == "element")
					{
						elements.Add(new StoryCollectionElementData(el.GetStringAttribute("id"), id, el.GetStringAttribute("name"), el.GetStringAttribute("texture")));
					}
				}
				// The first TexturesData pair is the Famehall's and the second is the story
				// panel's, in the constructor's parameter order.
				collections.Add(new StoryCollectionData(id,
				                                        node.GetStringAttribute("name"),
				                                        node.GetIntAttribute("chapter"),
				                                        node.GetStringAttribute("charge_item"),
				                                        elements,
				                                        new StoryCollectionData.TexturesData(node.GetStringAttribute("famehall_collected"), node.GetStringAttribute("famehall_not_collected")),
				                                        new StoryCollectionData.TexturesData(node.GetStringAttribute("panel_collected"), node.GetStringAttribute("panel_not_collected"))));
			}
			return collections;
		}
	}
}
