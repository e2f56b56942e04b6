using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ReadQuestsData_Test
{

    /// <summary>
    /// Never cleared, so reading twice gives duplicate quests.
    /// </summary>
    public List<DataQ> Data = new List<DataQ>(); //create list that contains objects(classes) of quests

    public ReadQuestsData_Test()
    {

    }

    public void ReadQuestsFromXML()
    {
        TextAsset questTextAsset = (TextAsset)Resources.Load("Data/quests_test", typeof(TextAsset));//load text file path Resources/Data/quests_test


        XmlDocument xmlDoc = new XmlDocument(); //xml document
        // Nothing outside the XML text, such as an external DTD, is fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(questTextAsset.text); //load text from txt file in xml doc format

        //from each child node in xmldoc
        foreach (XmlNode outputQuest in xmlDoc.ChildNodes)
        {
            // Other root names give no quests.
            if (outputQuest.Name == "quests")
            {
                foreach (XmlNode firstNode in outputQuest.ChildNodes) //loop through child nodes
                {
                    Data.Add(ReadNode(firstNode));
                }

            }
        }
    }

    /// <summary>
    /// Each child needs QuestsTitle, descriptionText and Icon attributes, or this throws.
    /// </summary>
    public DataQ ReadNode(XmlNode node)
    {
        string questsList = node.Attributes["QuestsTitle"].Value;

        string description = node.Attributes["descriptionText"].Value;

        string iconPath = node.Attributes["Icon"].Value;
        return new DataQ(questsList, description, iconPath);

    }
}
