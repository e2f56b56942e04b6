/*
 * Reads each user child of a root users element into a UserData through XmlUserDataReader.
 */
using System.Collections.Generic;
using System.Xml;
using Veltafen.Data;

namespace Veltafen.Network
{
	/// <summary>
	/// Xml parser that returns list of UserData
	/// </summary>
	public class UsersParser : ITextParser<List<UserData>>
	{
		public UsersParser() {}

		public List<UserData> Parse (string text)
		{
			XmlUserDataReader userReader = new XmlUserDataReader();

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);
			
			List<UserData> users = new List<UserData>();
			
			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "users")
				{
					foreach (System.Xml.XmlNode userNode in node.ChildNodes)
					{
						if (userNode.Name == "user")
						{
							users.Add(userReader.Read(userNode));
						}
					}
				}
			}
			// Returns an empty list when the root has another name; any other child elements are
			// skipped.
			return users;
		}
	}
}
