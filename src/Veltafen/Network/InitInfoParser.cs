/*
 * Parses a base_info XML response into an InitInfo holding the player and the friends, using
 * XmlUserDataReader for each user element. The game_info element is not returned; it goes to the
 * NetworkManager singleton instead.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Network
{
	using Veltafen.Data;

	public class InitInfoParser : ITextParser<NetworkManager.InitInfo>
	{
		public NetworkManager.InitInfo Parse(string text)
		{
			// Null or empty text returns null instead of an InitInfo.
			if (string.IsNullOrEmpty(text))
				return null;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);

			UserData player = null;
			List<UserData> friends = new List<UserData>();

			XmlUserDataReader userReader = new XmlUserDataReader();

			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "base_info")
				{
					foreach (System.Xml.XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == "user")
						{
							// A later user element replaces an earlier one.
							player = userReader.Read(childNode);
						}
						if (childNode.Name == "friends")
						{
							foreach (System.Xml.XmlNode user in childNode.ChildNodes)
							{
								if (user.Name == "user")
									friends.Add(userReader.Read(user));
							}
						}
						if (childNode.Name == "game_info")
						{
							int stockEnabled = int.Parse(childNode.Attributes["stock_enabled"].Value);
							int gameVersion = int.Parse(childNode.Attributes["game_version"].Value);
							Singleton<NetworkManager>.GetSingleton(false).SetGameInfo(new NetworkManager.GameInfo(){StockEnabled = stockEnabled, GameVersion = gameVersion});
						}
					}
				}

			}
			// Player is null when no user element was found; Friends is an empty list, never null.
			return new NetworkManager.InitInfo(){Player = player, Friends = friends};
		}
	}
}
