/*
 * Loads a news list from the Data/news_test text asset. Each child of the root news element
 * becomes a DataN built from its newsTitle and descriptionText attributes and is appended to
 * newsData.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.Network;
using System.Xml;

public class ReadNewsData_Test {
	
	public List<DataN> newsData = new List<DataN>();	// информация о новостях
	
	#region FUNCTION FOR XML DATA
	// чтение информации из текущего XML-файла
	public void ReadNFromXML()
	{
		Debug.Log("ReadFromXML NEWS CALLED  ");
		TextAsset  textAsset = (TextAsset)Resources.Load("Data/news_test", typeof(TextAsset));
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		xmlDoc.LoadXml(textAsset.text);	// читаем из текста XML-файла
		
		foreach(XmlNode mynode in xmlDoc.ChildNodes)
		{
			if(mynode.Name == "news") 
			{
				foreach(XmlNode node in mynode.ChildNodes)
				{
					// newsData is not cleared, so repeated calls append the entries again, and a
					// child that lacks either attribute throws in ReadNode.
					newsData.Add(ReadNode(node));
				}
			}
		}
	}
	
	// чтение информации из свойств узла
	public DataN ReadNode (XmlNode node)
	{
		string newsTitle = node.Attributes["newsTitle"].Value;
		string descriptionText = node.Attributes["descriptionText"].Value;

		return new DataN(newsTitle, descriptionText);
	}
	#endregion
}
