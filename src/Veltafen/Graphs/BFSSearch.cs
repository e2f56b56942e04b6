/*
 * Finds a fewest-links path between two node ids by breadth-first search. GetPath resets the
 * per-node arrays, runs the search from start to record each reached node's parent, then follows
 * parents back from end.
 */
using System.Collections.Generic;
namespace Veltafen.Graphs 

{
  public class BFSSearch<T>
  {
    /// <summary>
    /// Node ids index the arrays directly, and the arrays are sized VMAX + 1.
    /// </summary>
    private const int VMAX = 50;
    private Graph<T> graph;
    private bool[] processed;
    private bool[] discovered;
    private int[] parent;
    
    public BFSSearch(Graph<T> g) {
      graph = g;
      Init();
    }
  
    private void Init() {
      processed = new bool[VMAX + 1];
      discovered = new bool[VMAX + 1];
      parent = new int[VMAX + 1];
      
      // Slots 1..VMAX are reset. A parent of -1 marks the search root or a node that
      // was never reached.
      for (int i = 1; i <= VMAX; i++) {
        processed[i] = discovered[i] = false;
        parent[i] = -1;
      }
    }
  
    private void bfs(int start) {
      var q = new Queue<int>();
  
      int node = 0;
      int adjacentNode = 0;
      var links = null as List<Node<T>>;
  
      q.Enqueue(start);
      discovered[start] = true;
  
      while (q.Count != 0) {
        node = q.Dequeue();
        processed[node] = true;
        links = graph.GetLinksFor(node);
        
        foreach (Node<T> link in links) {
          adjacentNode = link.Id;
          
          // A node is marked when it is queued, so it is never queued twice, and the first parent
          // found is kept.
          if (!discovered[adjacentNode]) {
            q.Enqueue(adjacentNode);
            discovered[adjacentNode] = true;
            parent[adjacentNode] = node;
          }
        }      
      }
    }
    
    public List<int> GetPath(int start, int end) {
      Init();
      bfs(start);
      
      var path = new Stack<int>();

      // For example, with links 1-2 and 2-3, start 1 and end 3, the walk pushes 3, 2, 1 and pops
      // them as 1, 2, 3. An unreached end gives just [end].
      int iter = end;
      
      while (iter != -1) {
        path.Push(iter);
        iter = parent[iter];
      }
      
      var resultPath = new List<int>();
      
      while (path.Count > 0) {
        resultPath.Add(path.Pop());
      }
      
      return resultPath;
    }
  }
}
