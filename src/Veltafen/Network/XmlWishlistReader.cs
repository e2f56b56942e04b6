using System.Xml;

namespace Veltafen.Network
{
	/// <summary>
	/// Client model for XML version of wishlist.
	/// </summary>
	public class XmlWishlistReader : ITextParser<XmlWishlistReader.Result>
	{
		/// <summary>
		/// Result is client model of XML wishlist.
		/// </summary>
		public class Result
		{
			/// <summary>
			/// Initiaizes new result instance.
			/// </summary>
			public Result()
			{
			}
			
			/// <summary>
			/// Gets or sets user/wall id.
			/// </summary>
			/// <value>The user id.</value>
			public long UserId { get; set; }
			/// <summary>
			/// Gets or sets wishlist as string
			/// </summary>
			/// <value>The wishlist string.</value>
			public string WishlistStr { get; set; }
		}
		
		/// <summary>
		/// Initializes new instance of XML wishlist reader.
		/// </summary>
		public XmlWishlistReader()
		{
		}
		
		/// <summary>
		/// Parses XML wishlist text and converts it into result.
		/// </summary>
		/// <returns>The result.</returns>
		/// <param name="text">Text.</param>
		public Result Parse(string text)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external entities and DTDs are not fetched while loading.
			doc.XmlResolver = null;
			doc.LoadXml(text);
			
			// Only top-level "data" elements are searched, and only their direct "wall" children.
			foreach (XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "data")
				{
					foreach (XmlNode dataNode in node.ChildNodes)
					{
						if (dataNode.Name == "wall")
						{
							// Only the first "wall" is read; a missing wall_id or wishlist
							// attribute throws, and a non-numeric wall_id makes long.Parse throw.
							Result result = new XmlWishlistReader.Result()
							{
								UserId = long.Parse(dataNode.Attributes["wall_id"].Value),
								WishlistStr = dataNode.Attributes["wishlist"].Value
							};
							
							return result;
						}
					}
				}
			}
			
			// Null when no data/wall element exists; callers must check.
			return null;
		}
	}
}
