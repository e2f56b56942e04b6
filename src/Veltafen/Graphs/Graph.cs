using System.Collections.Generic;
using System.Text;

namespace Veltafen.Graphs
{
    /// <summary>
    /// Представляют вершины графа
    /// Содержат информацию о соответствующем объекте и Id вершины
    /// </summary>
    /// <typeparam name="T">Tип объекта, который содержит вершина</typeparam>
    public class Node<T>
    {
        /// <summary>
        /// Создает экземпляр класса Node
        /// </summary>
        /// <param name="id">Id вершины</param>
        /// <param name="data">Объект, в виде которого представлена данная вершина</param>
        public Node(int id, T data)
        {
            this.Id = id;
            this.Data = data;
        }

        /// <summary>
        /// Объект, в виде которого представлена данная вершина
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// Id вершины
        /// </summary>
        public int Id { get; set; }
    }

    /// <summary>
    /// Хранит информацию о ребре графа
    /// </summary>
    public class Link
    {

        /// <summary>
        /// Инициализирует новый экземпляр класса Link
        /// </summary>
        /// <param name="from">Id вершины из которой выходит ребро</param>
        /// <param name="to">Id вершины в которую входит ребро</param>
        public Link(int from, int to)
        {
            this.From = from;
            this.To = to;
        }


        /// <summary>
        /// Возвращает вершину из которой выходит ребро
        /// </summary>
        public int From { get; set; }

        /// <summary>
        /// Возвращает вершину в которую входит ребро
        /// </summary>
        public int To { get; set; }
    }

    /// <summary>
    /// A directed graph: AddLink records only from-&gt;to, so two-way travel needs two links.
    /// </summary>
    public class Graph<T>
    {

		private Node<T>[] nodes;
		private Dictionary<int, List<Node<T>>> linkedNodes = new Dictionary<int, List<Node<T>>>();

        /// <summary>
        /// Инициализирует новый экземпляр класса Graph заданной вершинами
        /// </summary>
        /// <param name="graphNodes"></param>
        public Graph(Node<T>[] graphNodes)
        {
			// Keeps the caller's array rather than a copy, so later edits to it change GetNode and
			// GetNodesCount.
			nodes = graphNodes;
			
			for (int i = 0; i < graphNodes.Length; i++)
			{
				// Node ids must be unique; a duplicate makes Dictionary.Add throw
				// ArgumentException.
				linkedNodes.Add(graphNodes[i].Id, new List<Node<T>> ());
			}
        }

        /// <summary>
        /// Добавляет ребро в граф
        /// </summary>
        /// <param name="lnk">Хранит информацию о ребре графа</param>
        public void AddLink(Link lnk)
        {
			AddLink (lnk.From, lnk.To);
        }

        /// <summary>
        /// Добавляет ребро между заданными вершинами в граф
        /// </summary>
        /// <param name="from">Вершина из которой выходит ребро</param>
        /// <param name="to">Вершина в которую входит ребро</param>
        public void AddLink(int from, int to)
        {

			// Both ids must belong to nodes passed to the constructor.
			var fromNode = GetNode (from);
			var toNode = GetNode (to);

			// Repeated links are not filtered, so adding the same edge twice lists the target
			// twice.
			linkedNodes [fromNode.Id].Add (toNode);
        }

        /// <summary>
        /// A linear scan over all nodes on each lookup.
        /// </summary>
        private Node<T> GetNode(int id)
        {
			foreach (var node in nodes)
			{
				if (node.Id == id)
				{
					return node;
				}
			}

			return null;
        }

        /// <summary>
        /// Возвращает количество вершин в графе
        /// </summary>
        /// <returns></returns>
        public int GetNodesCount()
        {
            return nodes.Length;
        }

        /// <summary>
        /// Возвращает список вершин, в которые входит ребро из текущей вершины
        /// </summary>
        /// <param name="index">Id текущей вершины</param>
        /// <returns>Список вершин, в которые входит ребро из текущей вершины</returns>
        public List<Node<T>> GetLinksFor(int index)
        {
			// The key is a node Id, not an array position. An unknown id throws
			// KeyNotFoundException.
			return linkedNodes [index];
        }


        /// <summary>
        /// Возвращает кратчайший путь между вершинами
        /// </summary>
        /// <param name="from">Вершина из которой выходит ребро</param>
        /// <param name="to">Вершина в которую входит ребро</param>
        /// <returns>Кратчайший путь между заданными вершинами</returns>
        public List<int> GetPath(int from, int to)
        {
            // A new search is built on each call, so it sees every link added before that call.
            BFSSearch<T> s = new BFSSearch<T>(this);
            return s.GetPath(from, to);
        }
		
		/// <summary>
		/// Writes one line per node: its id, then its targets with a trailing separator, for
		/// example "1 : 2 , 3 , ".
		/// </summary>
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder();
			// Lines follow dictionary order, which is not guaranteed to be sorted by id.
			foreach (var node in linkedNodes)
			{
				sb.Append(node.Key.ToString() + " : ");
				foreach (var n in node.Value)
				{
					sb.Append(n.Id.ToString() + " , ");
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}
    }
}
