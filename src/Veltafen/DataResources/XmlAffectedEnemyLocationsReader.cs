/*
 * Turns each child element named location under the given node into an AffectedLocation. Its id
 * comes from the source attribute, and its linked ids come from the id attributes of its
 * affected_to children. Any other element is skipped.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources {
    public class XmlAffectedEnemyLocationsReader {
        public XmlAffectedEnemyLocationsReader() {
        }

        public List<ILocation> Read(XmlNode parent) {
            List<ILocation> ret = new List<ILocation>();
            foreach (XmlNode node in parent.ChildNodes) {
                if (node.Name == "location") {
                    // If the source attribute is missing or is not an integer, this throws and the
                    // whole read stops.
                    int sourceId = int.Parse(node.Attributes["source"].Value);
                    List<int> affectedLocations = new List<int>();
                    foreach (XmlNode nodeLocation in node.ChildNodes) {
                        if (nodeLocation.Name == "affected_to") {
                            affectedLocations.Add(int.Parse(nodeLocation.Attributes["id"].Value));
                        }
                    }
                    // A location with no affected_to children is still added, with an empty list.
                    ret.Add(new AffectedLocation(sourceId, affectedLocations));
                }
            }
            return ret;
        }
    }
}
