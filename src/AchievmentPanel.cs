/*
 * Fills a scroll list with one item per achievement from the achievement manager, building it on
 * the first Update rather than at startup, then scrolls the list.
 */
using UnityEngine;
using Veltafen.Achievments;

[AddComponentMenu("Achievments/Achievment Panel")]
[RequireComponent(typeof(UIPanel))]
public class AchievmentPanel : MonoBehaviour {
	
	
	[SerializeField]
	private GameObject listItemPrefab;
	
	[SerializeField]
	private UIScrollList list;
	
	private bool initialized;
	
	private void Init() {
		foreach (Achievment a in Game.GetAchievmentManager().Achievments) {
			IUIListObject go = list.CreateItem(listItemPrefab);
			go.gameObject.GetComponent<AchievmentDataContainer>().Init(a);
		}
		
		list.ScrollToItem(1, 1.0f);
	}
	
	private void Update() {
		if (!initialized) {
			// Set before Init so the list is built only once.
			initialized = true;
			Init();
		}
	}
	
	private void OnDestroy() {
		Debug.Log("OnDestroy AchievmentPanel");
		listItemPrefab = null;
		list = null;
	}
}
