/*
 * Reads the stock_enabled and game_version attributes of a root game_info element into a GameInfo.
 * If the root has another name, a new GameInfo with its default values is returned.
 */
using System.Xml;
using Veltafen.Data;

namespace Veltafen.Network
{
	public class GameInfoRequestParser
	{

		public GameInfoRequestParser() {}

		public NetworkManager.GameInfo Parse (string text)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);

			var info = new NetworkManager.GameInfo();

			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "game_info")
				{
					int stock = int.Parse(node.Attributes["stock_enabled"].Value);
					int ver = int.Parse(node.Attributes["game_version"].Value);

					info.StockEnabled = stock;
					info.GameVersion = ver;
				}
			}

			return info;
		}
	}
}
