/*
 * Turns a news XML string into a list of NewsData. Only news elements directly under a top-level
 * game_news element are read. Each must have title, content and date attributes, or the indexer
 * returns null and reading Value throws. Dates are parsed with DateTime.Parse in the current
 * culture. The list is reversed, so the last entry in the document comes first.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.Network;

namespace Veltafen.Network
{
	/// <summary>
	/// Class for parsing news
	/// </summary>
	public class NewsParser
	{

		public NewsParser()
		{
		}

		/// <summary>
		/// Reads the specified xml.
		/// </summary>
		/// <param name="xml">Xml.</param>
		public List<NewsData> Read(string xml)
		{
			List<NewsData> tempNews = new List<NewsData>();
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities named in the
			// document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xml);
			foreach (XmlNode fNode in xmlDoc.ChildNodes)
			{
				if (fNode.Name == "game_news")
				{
					foreach (XmlNode cNode in fNode.ChildNodes)
					{
						if (cNode.Name == "news")
						{
							string title = cNode.Attributes["title"].Value;
							
							string content = cNode.Attributes["content"].Value;
							
							DateTime date = DateTime.Parse(cNode.Attributes["date"].Value);							
							
							tempNews.Add(new NewsData(title, content, date));
						}
					}
				}
			}
			tempNews.Reverse();
			return tempNews;
		}

		public static List<NewsData> Parse(string xml)
		{
			return (new NewsParser().Read(xml));
		}
	}
}
