/*
 * Loads the blocks mini-game's start fields from a text asset and hands out one at random.
 * GetManager parses the XML into FieldData objects, each a list of BlockResourceData that holds an
 * orientation, a red flag and BlockIndexData cells. It passes that list to the constructor, and
 * GetRandomField then picks from it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The start fields of the blocks mini-game, read from Data/blocks:
	/// &lt;blocks&gt;&lt;field&gt;&lt;block orientation="Horizontal" red="true"&gt;&lt;index row column/&gt;...
	/// </summary>
	public class BlocksResourceManager
	{
		private List<FieldData> fields;

		public BlocksResourceManager(List<FieldData> fields)
		{
			this.fields = fields;
		}

		public static BlocksResourceManager GetManager()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/blocks", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);

			List<FieldData> fields = new List<FieldData>();
			foreach (XmlNode fieldNode in doc.DocumentElement.ChildNodes)
			{
				// At each of the three levels, child nodes with other names are skipped, including
				// comments and whitespace.
				if (fieldNode.Name != "field")
				{
					continue;
				}
				List<BlockResourceData> blocks = new List<BlockResourceData>();
				foreach (XmlNode blockNode in fieldNode.ChildNodes)
				{
					if (blockNode.Name != "block")
					{
						continue;
					}
					List<BlockIndexData> indices = new List<BlockIndexData>();
					foreach (XmlNode indexNode in blockNode.ChildNodes)
					{
						if (indexNode.Name == "index")
						{
							indices.Add(new BlockIndexData(indexNode.GetIntAttribute("row"), indexNode.GetIntAttribute("column")));
						}
					}
					// Enum.Parse and bool.Parse throw when orientation or red is not a valid
					// value, which stops the whole load.
					blocks.Add(new BlockResourceData(
						(Block.BlockOrientation)Enum.Parse(typeof(Block.BlockOrientation), blockNode.GetStringAttribute("orientation")),
						bool.Parse(blockNode.GetStringAttribute("red")), indices));
				}
				fields.Add(new FieldData(blocks));
			}
			return new BlocksResourceManager(fields);
		}

		public FieldData GetRandomField()
		{
			// The int overload of Random.Range excludes the upper bound, so with three fields this
			// returns fields[0], fields[1] or fields[2]. The list needs at least one field.
			return fields[UnityEngine.Random.Range(0, fields.Count)];
		}
	}

	/// <summary>
	/// One block of a start field: its orientation, whether it is the red block, and its cells in order.
	/// </summary>
	public class BlockResourceData
	{
		private Block.BlockOrientation orientation;
		private bool isRed;
		private List<BlockIndexData> indices;

		public BlockResourceData(Block.BlockOrientation orientation, bool isRed, List<BlockIndexData> indices)
		{
			this.orientation = orientation;
			this.isRed = isRed;
			this.indices = indices;
		}

		public Block.BlockOrientation GetOrientation()
		{
			return orientation;
		}

		public bool IsRed()
		{
			return isRed;
		}

		public List<BlockIndexData> GetIndices()
		{
			return indices;
		}
	}
}
