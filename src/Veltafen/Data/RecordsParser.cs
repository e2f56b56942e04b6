/*
 * Turns the "record" children of one XML node into RecordData objects; other child nodes are
 * ignored.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.Data
{
	public class RecordsParser
	{
		public RecordsParser ()
		{

		}

		public List<RecordData> Read(XmlNode parent)
		{
			List<RecordData> records = new List<RecordData> ();
	
			foreach (XmlNode node in parent.ChildNodes) {
				if (node.Name == "record") {
					// Each attribute is read through the indexer and parsed directly. A missing
					// attribute or a value that is not a number throws, and no list is returned
					// for the node.
					long profile_id = long.Parse (node.Attributes ["user_id"].Value);
                    string profile_name = node.Attributes["user_name"].Value;
                    int location_id = int.Parse(node.Attributes["location_id"].Value);
                    int avatar_id = int.Parse(node.Attributes["avatar"].Value);
					int count = int.Parse (node.Attributes ["count"].Value);

                    records.Add(new RecordData(profile_id, profile_name, location_id, avatar_id, count));
				}
			}
            return records;
        }
	}
}
