/*
 * Builds the list of achievements from the "achievment" child elements of a node. Each one needs
 * id, name, description and texture attributes; a missing attribute makes Attributes[...] null and
 * .Value throws. Its ranks come from a "ranks" child element, read by AchievmentRankDataReader.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Achievments
{
	public class AchievmentDataReader
	{
		public AchievmentDataReader ()
		{
		}

        public List<AchievmentData> Read(XmlNode parent)
        {
            List<AchievmentData> list = new List<AchievmentData>();

            // Children with any other element name are skipped.
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.Name == "achievment")
                {
                    String id = node.Attributes["id"].Value;
                    String name = node.Attributes["name"].Value;
                    String description = node.Attributes["description"].Value;
                    String texture = node.Attributes["texture"].Value;

                    
                    
                    List<AchievmentRankData> rankDatas = new List<AchievmentRankData>();

                    foreach (XmlNode child in node.ChildNodes)
                    {

                        // If there are several ranks elements, the last one wins. With none, the
                        // achievement keeps an empty rank list.
                        if (child.Name == "ranks")
                        {
                            AchievmentRankDataReader ard = new AchievmentRankDataReader();
                            rankDatas = ard.Read(child);
                        }
                    }

					// These three ids are parsed but not added to the list.
					if (id != "A0019" && id != "A0020" && id != "A0021")
					{
                    	list.Add(new AchievmentData(id, name, description, texture, rankDatas));
					}
                }
            }

            return list;
        }
	}
}
