/*
 * Loads an XML text asset from Resources and walks the children of its more_games root element,
 * turning each child into a DataMG built from three attributes and appending it to the public Data
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;

public class ReadMGData_Test
{
    public List<DataMG> Data = new List<DataMG>();

    public ReadMGData_Test()
    {

    }
    public void ReadMGFromXML()
    {
        Debug.Log("ReadFromXML NEWS CALLED  ");
        TextAsset textAsset = (TextAsset)Resources.Load("Data/more_games_test", typeof(TextAsset));
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(textAsset.text);

        // Only top-level nodes named more_games are read, and each call appends, so calling twice
        // duplicates every entry.
        foreach (XmlNode childNode in xmldoc.ChildNodes)
        {
            if (childNode.Name == "more_games")
            {
                foreach (XmlNode child in childNode.ChildNodes)
                {
                    Data.Add(ReadNode(child));
                }
            }
        }
    }
    public DataMG ReadNode(XmlNode node)
    {
        // A missing attribute yields null here, so .Value throws; every child needs MGTitle,
        // descriptionText and Icon.
        String MGTitle = node.Attributes["MGTitle"].Value;
        String text = node.Attributes["descriptionText"].Value;

        String Icon = node.Attributes["Icon"].Value;

        return new DataMG(MGTitle, text, Icon);
    }
}
