using UnityEngine;

// Помошь
public class _Help : Singleton<_Help>, IGameObject {

	protected bool initialized = false;		// инициализация выполнена?

	public UIButton button_contents;		// кнопка на Оглавление

	public UIScrollList helpScrollList; 	// список скроутинга
	public GameObject ScrollContainer_Help_Prefab;			// префаб одного элемента
	public GameObject ScrollContainer_HelpContests_Prefab;	// префаб - обертка для нескольких Элемнтов

	private PagePointController poinrController = new PagePointController();		// управление точками
	public Vector3 pointPosition;		// точки на экране - позиция

	/// <summary>
	/// Builds the list once: contents at index 0, then pages 1 to 16. The number given to Load must
	/// equal the item's list index, since the contents buttons scroll by index and OnSnapped uses
	/// it for the dots.
	/// </summary>
	public void Start()
	{
		// если первый старт, то инициализировать следующее
		if(!initialized)
		{
			initialized = true;
			
			// Items left from the prefab are removed and destroyed before building.
			helpScrollList.ClearList(true);
			
			// содержание
			IUIListObject item = helpScrollList.CreateItem(ScrollContainer_HelpContests_Prefab);
			// Page 0 marks the contents page for OnSnapped.
			item.gameObject.GetComponent<HelpContastsContainer>().Init(helpScrollList, 0);
			
			// 1 Поиск предметов
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_findObj", "Loc_HelpP_findObjText", 1);

			// 2 Проходите уровни
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_pass", "Loc_HelpP_passText",2);
			
			// 3 Использование предметов
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_use", "Loc_HelpP_useText",3);

			// 4 Инструменты
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_tools", "Loc_HelpP_toolsText",4);

			// 5 Режим поиска предметов и Режим ходьбы
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_mode", "Loc_HelpP_modeText",5);
			
			// 6 Карта
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_map", "Loc_HelpP_mapText",6);
			
			// 7 Сюжетный поиск
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_storyQ", "Loc_HelpP_storyQText",7);
			
			// 8 Элементы сюжетного квеста
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_qitem", "Loc_HelpP_qitemText",8);
			
			// 9 Сюжетные Коллекции
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_storyColl", "Loc_HelpP_storyCollText",9);
			
			// 10 Режим ходьбы - Пройденные уровни
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_we", "Loc_HelpP_weText",10);
			
			// 11 Режим ходьбы - Предстоит пройти
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_wb", "Loc_HelpP_wbText",11);
			
			// 12 Квесты
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_quests", "Loc_HelpP_questsText",12);
			
			// 13 Коллекции
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_collections", "Loc_HelpP_collectionsText",13);
			
			// 14 Повышение уровня
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_levelup", "Loc_HelpP_levelupText",14);
			
			// 15
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_asNetw", "Loc_HelpP_asNetwText",15);
			
			// 16 Конец истории
			item = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
			// The sixteen pages here must match the sixteen contents buttons and the 17 dots
			// below.
			item.gameObject.GetComponent<HelpContainer1>().Load("Loc_HelpP_inEndOfStory", "Loc_HelpP_inEndOfStoryText",16);
			
			button_contents.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				helpScrollList.ScrollToItem(0,1.0f);
			});
			
			// кнопку Оглавление выбрана
			button_contents.SetColor(new Color(1,1,1, 1.0f));
			
			helpScrollList.ScrollToItem(0, 1.0f);		// перейти к странице
			
			// OnSnapped runs each time the list settles on an item.
			helpScrollList.AddItemSnappedDelegate(OnSnapped);	// делегат: при каждом выборе страницы, изменить иконку

			// 17 = 1 contents page + 16 help pages. Adding a page means changing this, the 16 in
			// OnSnapped and the contents buttons.
			poinrController.Init(this, pointPosition, 17);					// инициализировать точки и отправить их на свои позиции
		}
	}
	
	/// <summary>
	/// При выборе страницы
	/// </summary>
	/// <param name="obj">Страница</param>
	private void OnSnapped(IUIListObject obj) {
		int pagenumber;
		
		// узнать тына страницы, Оглавление или что-то другое 
		if(obj.gameObject.GetComponent<HelpContainer1>() == null)
		{
			pagenumber = obj.gameObject.GetComponent<HelpContastsContainer>().pageNumber;
		}
		else
		{
			pagenumber = obj.gameObject.GetComponent<HelpContainer1>().pageNumber;
		}
		
		// обновить точки пагинации
		if(pagenumber >= 0 && pagenumber <= 16)
		{
			print("SELECT PAGE: "+pagenumber);
			poinrController.SelectPage(pagenumber);
		}
	}

	
	public GameObject GetGameObject() {
		return gameObject;
	}

	private void OnEnable() {
	}
	
	void OnDestroy()
	{
		// удаление
		button_contents = null;
		helpScrollList = null;
		poinrController = null;

		ScrollContainer_Help_Prefab = null;
		ScrollContainer_HelpContests_Prefab = null;
	}
}
