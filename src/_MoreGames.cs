using UnityEngine;
							// Правило: начало имён классов при описании их функций и методов всегда с Большой буквы, в остальных - со строчной
public class _MoreGames : MonoBehaviour 	// ещё игр
{
	#region VAR	
	protected bool initialized = false;			// переомяка - инициализация выполнена?
						// сетевой блок
	public UIScrollList MGScrollList;			// скролинг для сетевых ресурсов	
	public GameObject ScrollContainer_MG_Prefab;// префаб для вывода сетевых ресурсов в скролинг
#endregion
#region FLOW FUN
	// выполняеться при старте
	public void Start(){
		// если первый старт, то инициализировать следующее
		if(!initialized)
		{
			initialized = true;
			
			// блок сетевых ресурсов
			
			MGScrollList.ClearList(true);	// отчистка листа
			
			ReadMGData_Test readMGData = new ReadMGData_Test();
			readMGData.ReadMGFromXML();			// читаем информацию из файла
			
			
			IUIListObject item;
			// One container per entry, in the order readMGData.Data holds them.
			for(int i = 0; i < readMGData.Data.Count; i++)
			{
				item = MGScrollList.CreateItem(ScrollContainer_MG_Prefab);
				item.gameObject.GetComponent<MGContainer>().Init(readMGData.Data[i]);
			}
			
			MGScrollList.ScrollToItem(0, 1.0f);
			
		}
	}
#endregion
}
