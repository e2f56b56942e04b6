using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The game's texts by key, read on first use from Data/localization:
	/// &lt;localization&gt;&lt;text id="key"&gt;text&lt;/text&gt;...&lt;/localization&gt;. A key with no text is shown as itself.
	/// </summary>
	public static class Localization
	{
		private const string LOCALIZATION_RESOURCE = "Data/localization";

		private static Dictionary<string, string> texts;

		public static string GetText(string key)
		{
			if (texts == null)
			{
				Load();
			}
			string text;
			return key != null && texts.TryGetValue(key, out text) ? text : key;
		}

		private static void Load()
		{
			texts = new Dictionary<string, string>();
			TextAsset resText = (TextAsset)Resources.Load(LOCALIZATION_RESOURCE, typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (node.Name == "text")
				{
					texts[node.GetStringAttribute("id")] = node.InnerText;
				}
			}
		}
	}
}
