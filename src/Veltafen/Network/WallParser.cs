/*
 * Parses wall XML under a root data element. GetWall turns each wall entry into a MessageWallEntry
 * and each request into a RequestWallEntry, collects both in one list in document order, and wraps
 * them in a Wall. GetFriends reads the friends list from the same format, and GetWall skips that
 * element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.Network
{
    using Veltafen.Data;

	public class WallParser
	{
		public Wall GetWall(String text)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);

			List<IWallEntry> items = new List<IWallEntry>();

			// Stays 0 when there is no wall element; if there are several, the Wall gets the last
			// one's id while each entry keeps the id of its own wall.
			long wallId = 0;

			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "data")
				{
					foreach (System.Xml.XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == "wall")
						{
							// wall_id is required; a value that is not a number makes long.Parse
							// throw a FormatException.
							wallId = long.Parse(childNode.Attributes["wall_id"].Value);

							foreach (System.Xml.XmlNode wallItemNode in childNode.ChildNodes)
							{
								if (wallItemNode.Name == "entry")
								{
									// Every attribute read through the indexer is required; a
									// missing one makes .Value throw.
									long senderId = long.Parse(wallItemNode.Attributes["sender_id"].Value);
									string sender = wallItemNode.Attributes["sender_name"].Value;
									int senlevel = int.Parse(wallItemNode.Attributes["sender_level"].Value);
									int senavatar = int.Parse(wallItemNode.Attributes["sender_avatar"].Value);

									long messageId = long.Parse(wallItemNode.Attributes["message_id"].Value);
									string message = wallItemNode.Attributes["text"].Value;
									IMessage msg = new Message(messageId, message);

									IWallEntry wallItem = new MessageWallEntry(wallId, senderId, msg, sender, senlevel, senavatar);
									items.Add(wallItem);
								}
							}
						}

						if (childNode.Name == "requests")
						{
							foreach (System.Xml.XmlNode requestNode in childNode.ChildNodes)
							{
								if (requestNode.Name == "request")
								{
									long reqId = long.Parse(requestNode.Attributes["id"].Value);
									// A request carries its own wall_id rather than the one from
									// the wall element.
									long wId = long.Parse(requestNode.Attributes["wall_id"].Value);
									long senderId = long.Parse(requestNode.Attributes["sender_id"].Value);

									int itemId = int.Parse(requestNode.Attributes["item_id"].Value);
									string gameItemId = requestNode.Attributes["item_game_id"].Value;

									long messageId = long.Parse(requestNode.Attributes["message_id"].Value);
									string message = requestNode.Attributes["message_text"].Value;
									
									// The sender fields use GetStringAttribute and GetIntAttribute
									// instead of the indexer used everywhere else.
									string sender = requestNode.GetStringAttribute("sender_name");
									int senlevel = requestNode.GetIntAttribute("sender_level");
									int senavatar = requestNode.GetIntAttribute("sender_avatar");
		
									Debug.Log(requestNode.Attributes["date"].Value);
									
									// DateTime.Parse follows the current culture's formats, and an
									// unreadable date throws a FormatException.
									DateTime date = DateTime.Parse(requestNode.Attributes["date"].Value);
									int status = int.Parse(requestNode.Attributes["status"].Value);

									Message msg = new Message(messageId, message);
									RequestItem reqItem = new RequestItem(itemId, gameItemId);
								
									RequestWallEntry requestWallItem = new RequestWallEntry(reqId, wId, senderId, reqItem, msg, date, status, sender, senlevel, senavatar);
									items.Add(requestWallItem);
								}
							}
						}

						if (childNode.Name == "friends")
						{
						}
					}
				}
			}
			return new Wall(wallId, items);
		}

		/// <summary>
		/// Walks the same data root as GetWall but keeps only the user elements inside friends.
		/// </summary>
		public List<UserData> GetFriends(string text)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);

			List<UserData> friends = new List<UserData>();
			XmlUserDataReader userReader = new XmlUserDataReader();
			
			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "data")
				{
					foreach (System.Xml.XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == "friends")
						{
							foreach (System.Xml.XmlNode user in childNode.ChildNodes)
							{
								if (user.Name == "user")
									friends.Add(userReader.Read(user));
							}
						}
					}
				}
			}
			return friends;
		}
	}
}
