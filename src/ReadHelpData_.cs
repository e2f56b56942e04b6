/*
 * Reads the help content XML from Resources and sorts its entries into sixteen public lists, one
 * per help section. ReadFromXML walks the root help element, picks a list by each section
 * element's name and turns every child of that section into a Data through ReadNode. Data holds an
 * entry's id, text and icon path, and it loads the icon texture on first request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

[AddComponentMenu("Game/Information/Read Help Data ")]
// Загрузка данных Помощи
public class ReadHelpData {
	
	/// <summary>
	/// Each list starts empty and is filled from the matching section in ReadFromXML.
	/// </summary>
	public List<Data> dataCursors = new List<Data>();			// информация о Курсорах
	public List<Data> dataNavigation = new List<Data>();		// информация о Навигации
	public List<Data> dataCollections = new List<Data>();		// информация об Коллекциях
	public List<Data> dataMap = new List<Data>();				// информация о Карте
	public List<Data> dataWalkPatients = new List<Data>();		// информация о Ходьбе (обьекты)
	public List<Data> dataWalkEnemies = new List<Data>();		// информация о Ходьбе (Враги)
	public List<Data> dataEnergy = new List<Data>();			// информация об Энергии
	public List<Data> dataExperience = new List<Data>();		// информация об Опыте
	public List<Data> dataStory = new List<Data>();				// информация об Квестах
	public List<Data> dataCharacters = new List<Data>();		// информация о Персонажах
	public List<Data> dataAvatar = new List<Data>();			// информация об Аватаре	
	public List<Data> dataShop = new List<Data>();				// информация о Магазине
	public List<Data> dataInventory = new List<Data>();			// информация о Инвентаре
	public List<Data> dataGifts = new List<Data>();				// информация о Подарках
	public List<Data> dataQuests = new List<Data>();			// информация о Квестах
	public List<Data> dataAchivments = new List<Data>();		// информация о Достижениях
	
	#region FUNCTION FOR XML DATA
	// чтение информации из текущего XML-файла
	public void ReadFromXML()
	{
		Debug.Log("ReadFromXML CALLED  ");
		// If Resources finds no asset at this path, textAsset is null and the .text access below
		// throws.
		TextAsset  textAsset = (TextAsset)Resources.Load("Data/help", typeof(TextAsset));
		
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, the parser does not fetch external resources such as a DTD that the
		// text refers to.
		xmlDoc.XmlResolver = null;
		
		xmlDoc.LoadXml(textAsset.text);	// читаем из текста XML-файла
		
		// читаем структуру
		foreach(XmlNode mynode in xmlDoc.ChildNodes)
		{
			// Only a root-level element named help is read; other root-level nodes, such as the
			// XML declaration, are skipped. Example: a map section holding two entry elements adds
			// two Data objects to dataMap.
			if(mynode.Name == "help") 
			{
				foreach(XmlNode node in mynode.ChildNodes)
				{
					// сортировка обьектов на их соответсвие типам (Curser, enemy,...)
					switch(node.Name)
					{
						// Section names map one-to-one onto the sixteen lists, and a section with
						// any other name matches no case, so its children are ignored. The lists
						// are never cleared, so a second ReadFromXML call appends a duplicate of
						// every entry.
						case "cursors":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataCursors.Add(ReadNode(datanode));
							}
						break;
						case "navigation":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataNavigation.Add(ReadNode(datanode));
							}
						break;
						case "collections":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataCollections.Add(ReadNode(datanode));
							}
						break;
						case "map":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataMap.Add(ReadNode(datanode));
							}
						break;				
						case "walk_patients":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataWalkPatients.Add(ReadNode(datanode));
							}
						break;
						case "walk_enemies":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataWalkEnemies.Add(ReadNode(datanode));
							}
						break;
						case "energy":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataEnergy.Add(ReadNode(datanode));
							}
						break;
						case "experience":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataExperience.Add(ReadNode(datanode));
							}
						break;
						case "story":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataStory.Add(ReadNode(datanode));
							}
						break;
						case "characters":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataCharacters.Add(ReadNode(datanode));
							}
						break;
						case "avatar":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataAvatar.Add(ReadNode(datanode));
							}
						break;
						case "shop":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataShop.Add(ReadNode(datanode));
							}
						break;
						case "inventory":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataInventory.Add(ReadNode(datanode));
							}
						break;
						case "gifts":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataGifts.Add(ReadNode(datanode));
							}
						break;
						case "quests":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataQuests.Add(ReadNode(datanode));
							}
						break;
						case "achivments":
							foreach(XmlNode datanode in node.ChildNodes)
							{
								dataAchivments.Add(ReadNode(datanode));
							}
						break;
					}
				}
			}
		}
	}
	
	// чтение информации из свойств узла
	public Data ReadNode (XmlNode node)
	{
		// Each child must carry Id, descriptionText and descriptionIcon attributes. If one is
		// missing, the indexer returns null and the Value read throws, which ends the ReadFromXML
		// pass and leaves only the entries added so far.
		string ID = node.Attributes["Id"].Value;
	    string descriptionText = node.Attributes["descriptionText"].Value;
	    string descriptionIcon = node.Attributes["descriptionIcon"].Value;

		return new Data(ID, descriptionText, descriptionIcon);
	}
	#endregion
}

// Информация
public class Data
{
	private string ID;					// (не использовать)
	private string descriptionText;		// текст 
	private string descriptionIcon;		// путь иконку
	
	/// <summary>
	/// This cache stays null until GetTexture first loads the icon.
	/// </summary>
	private Texture2D texture;			// иконка
	
	/// <summary>
	/// Stores the three strings as given; the icon is not loaded here.
	/// </summary>
	public Data(string ID, string descriptionText, string descriptionIcon)
	{
		this.ID = ID;
		this.descriptionText = descriptionText;
		this.descriptionIcon = descriptionIcon;
	}
	
	/// <summary>
	/// Возвращение: ID
	/// </summary>
	public string GetID()
	{
		return ID;
	}
	
	/// <summary>
	/// Возвращение: текст
	/// </summary>
	public string GetDText()
	{
		return descriptionText;
	}

	/// <summary>
	/// Возвращение: иконка
	/// </summary>
	public Texture2D GetTexture()
	{
		// Resources is called only while the cache is empty. If descriptionIcon names no texture,
		// the result is null and the load is tried again on the next call.
		if(texture == null)
		{
			texture = (Texture2D)Resources.Load(descriptionIcon, typeof(Texture2D));
		}
		return texture;
	}
}
