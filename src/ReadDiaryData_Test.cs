using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ReadDiaryData_Test
{

    /// <summary>
    /// Reads append without clearing, so a second read duplicates entries.
    /// </summary>
    public List<DataDiary> Data = new List<DataDiary>(); //create list that contains objects(classes) of diaries

    public ReadDiaryData_Test(){

    }

	public void ReadDiaryFromXML ()
	{
        Debug.Log("ReadFromXML CALLED  ");
        TextAsset textasset = (TextAsset)Resources.Load("Data/diary_test", typeof(TextAsset));//load text file path Resources/Data/diary_test

        XmlDocument xmlDoc = new XmlDocument(); //xml document
        // External DTDs or entities in the XML are never fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textasset.text); //load text from txt file in xml doc format

        //from each child node in xmldoc
        foreach (XmlNode output in xmlDoc.ChildNodes)
        {
            // Only a "diary" root yields entries.
            if (output.Name == "diary")
            {
                foreach (XmlNode firstNode in output.ChildNodes) //loop through child nodes
                {
                    Data.Add(ReadNode(firstNode));
                }

            }
        }

    }

    /// <summary>
    /// Each child needs DiaryTitle, descriptionText and Icon attributes; a missing one throws.
    /// </summary>
    public DataDiary ReadNode(XmlNode node)
    {
        string diaryList = node.Attributes["DiaryTitle"].Value;

        string description = node.Attributes["descriptionText"].Value;

        string iconPath = node.Attributes["Icon"].Value;
        return new DataDiary(diaryList, description, iconPath);

    }
}
