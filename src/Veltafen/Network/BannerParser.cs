/*
 * Turns a banner XML response into a list of banner objects, reading each banner element under the
 * root result element.
 */
using System;
using System.Collections.Generic;
using System.Xml;



namespace Veltafen.Network
{	
	public class BannerParser
	{
		#region Fields
		private List<NetworkManagerBanners> bannersList = new List<NetworkManagerBanners>();
		#endregion

		#region Methods
		public List<NetworkManagerBanners> ParseBanners(string text)
		{
			// A new list is made on each call, so a list returned earlier is not changed.
			bannersList = new List<NetworkManagerBanners>();
			XmlDocument doc = new XmlDocument();
			// With no resolver, external entities and DTDs are not fetched during loading.
			doc.XmlResolver = null;
			doc.LoadXml(text);

			foreach (System.Xml.XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "result")
				{
					foreach(System.Xml.XmlNode childNode in node.ChildNodes)
					{
						if(childNode.Name == "banner")
						{
							// Every attribute read here is required; a missing one makes .Value
							// throw a NullReferenceException.
							string url = childNode.Attributes["url"].Value;
							string image = childNode.Attributes["image"].Value;
							string image2x = image;
							image2x = image2x.Remove(image2x.LastIndexOf('.'));
							image2x = image2x + "@2x.png";
							string id = childNode.Attributes["id"].Value;
							int reward = int.Parse(childNode.Attributes["reward"].Value);
							int priority = int.Parse(childNode.Attributes["priority"].Value);

							// params holds three comma-separated integers, level, duration and
							// sum; for example, 5,30,100 gives 5, 30 and 100.
							string pars = childNode.Attributes["params"].Value;

							int level = int.Parse(pars.Remove(pars.IndexOf(',')));
							pars = pars.Remove(0, pars.IndexOf(',') + 1);

							int duration = int.Parse(pars.Remove(pars.IndexOf(',')));
							pars = pars.Remove(0, pars.IndexOf(',') + 1);

							int sum = int.Parse(pars);
							string target = childNode.Attributes["target"].Value;

							NetworkManagerBanners tempBanner = new NetworkManagerBanners(url, image, image2x, id, reward, priority, level, duration, sum, target);
							bannersList.Add(tempBanner);
						}
					}
										
				}
			}

			return bannersList;
		}
		#endregion
	}

}
