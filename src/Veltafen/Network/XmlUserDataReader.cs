/*
 * Builds a UserData from a user element: id, name, level and avatar_id are required, while
 * wishlist is optional and defaults to an empty string.
 */
using System.Xml;

namespace Veltafen.Network
{
	using Veltafen.Data;

	public class XmlUserDataReader {
		public XmlUserDataReader() {}

		public UserData Read (XmlNode uNode)
		{
			long id = long.Parse(uNode.Attributes["id"].Value);
			string name = uNode.Attributes["name"].Value;
			int level = int.Parse(uNode.Attributes["level"].Value);
			int avatarId = int.Parse(uNode.Attributes["avatar_id"].Value);
			string wishlist = string.Empty;
			// Scanning the attributes avoids the null that the indexer returns for a missing
			// wishlist.
			foreach(XmlAttribute attr in uNode.Attributes)
			{
				if(attr.Name == "wishlist") {
					wishlist = attr.Value;
				}
			}
			return new UserData(id, name, level, avatarId, wishlist);
		}
	}
}
