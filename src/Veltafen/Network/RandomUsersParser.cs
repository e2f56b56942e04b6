/*
 * Parses a random_users XML document into a list of users, one for each user child, read by
 * XmlUserDataReader; the comment after the class shows the expected shape.
 */
using System.Collections.Generic;
using System.Xml;
using Veltafen.Data;

namespace Veltafen.Network
{
	public class RandomUsersParser : ITextParser<List<UserData>>
	{
		public RandomUsersParser() {}

		public List<UserData> Parse (string text)
		{
			XmlUserDataReader userReader = new XmlUserDataReader();

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);
			
			List<UserData> users = new List<UserData>();
			
			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "random_users")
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

			// The list is empty when the root is not random_users or has no user children.
			return users;
		}
	}
}

/*
<?xml version="1.0" encoding="UTF-8"?>
<random_users>
<user id="" name="" level="" avatar_id=""/>
</random_users>
 */
