/*
 * Builds the ranks of one achievement from the "rank" child elements of a node. Each rank needs
 * integer "index" and "count" attributes and a "description" attribute. Its conditions and rewards
 * come from the "conditions" and "rewards" child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Achievments
{
    public class AchievmentRankDataReader
    {
        public AchievmentRankDataReader()
        {
        }

        public List<AchievmentRankData> Read(XmlNode parent)
        {
            List<AchievmentRankData> list = new List<AchievmentRankData>();

            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.Name == "rank")
                {
                    // Int32.Parse throws if index or count is not a valid integer.
                    int rank = System.Int32.Parse(node.Attributes["index"].Value);
                    int count = System.Int32.Parse(node.Attributes["count"].Value);
                    String description = node.Attributes["description"].Value;

                    // Each list stays null when the rank has no element of that name; if there are
                    // several, the last one wins.
                    List<Condition> conditions = null;
                    List<Reward> rewards = null;

                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "conditions")
                        {
                            ConditionsReader cs = new ConditionsReader();
                            conditions = cs.Read(child);
                        }

                        if (child.Name == "rewards")
                        {
                            RewardsReader rs = new RewardsReader();
                            rewards = rs.Read(child);
                        }
                    }

                    // Ranks are added in document order; GetRankData finds them by index, so that
                    // order does not matter.
                    list.Add( new AchievmentRankData(rank, count, description, rewards, conditions));
                }
            }

            return list;
        }
    }
}
