/*
 * Turns a list of locations into a graph. It makes one node per location, keyed by the location's
 * id, then adds a link from each location to every id it lists as linked.
 */
using System.Collections.Generic;

namespace Veltafen.Graphs
{

  using DataResources;

  public class LocationGraphAdapter : IAdapter<Graph<Location>> 
  {
    private Graph<Location> locationsGraph;
  
    public LocationGraphAdapter (List<Location> locations) {
      var nodes = new Node<Location> [locations.Count];
      
      for (int i = 0; i < locations.Count; i++) {
        nodes[i] = new Node<Location>(locations[i].GetId(), locations[i]);
      }
  
      locationsGraph = new Graph<Location>(nodes);
            
      // Links are added only after all nodes are built, so a link may refer to a location later in
      // the list.
      foreach (Location location in locations) {
        foreach (int linkedLocationId in location.GetLinkedLocations()) {
          locationsGraph.AddLink(new Link(location.GetId(), linkedLocationId));
        }
      }      
    }

    public Graph<Location> GetObject() {
      return locationsGraph;
    }
  }
}
