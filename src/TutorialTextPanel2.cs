/*
 * Shows a tutorial text panel. Create instantiates the cached prefab, Init keeps the Data and sets
 * the text, and Show brings the panel in. When the show transition ends, the caller's action runs,
 * and if DestroyWhenTap is set an InputHandler is added so that a later touch hides the panel.
 * Hide dismisses the panel and destroys its object when that transition ends.
 */
using System;
using UnityEngine;

public class TutorialTextPanel2 : MonoBehaviour
{
	public class Data
	{
		public string Text { get; set; }
		public int PanelId { get; set; }
		public bool DestroyWhenTap { get; set; }
	}
	
	[SerializeField]
	private SpriteText sText;
	
	private Data data;
	
	static GameObject prefab = null;
	
	public void Init(Data data)
	{
		this.data = data;
		sText.Text = data.Text;
	}
	
	void OnTouch(Vector2 pos)
	{
		// Touches during a transition are ignored, so a tap cannot start Hide while a show or hide
		// is still running.
		if (!this.Panel().IsTransitioning)
		{
			Hide(null);
		}
	}
	
	public Data GetData()
	{
		return data;
	}
	
	public void Show(Action completeAction)
	{
		// The delegate is added before BringInForward, so it is in place when that transition
		// ends.
		this.Panel().AddTempTransitionDelegate((p, t) =>
		{
			if (completeAction != null)
			{
				completeAction();
			}
			if (data.DestroyWhenTap)
			{
				gameObject.AddComponent<InputHandler>().RegisterAction(OnTouch);
			}
		});
		
		this.Panel().BringInForward();	
	}
	
	public void Hide(Action completeAction)
	{
		this.Panel().AddTempTransitionDelegate((p, t) =>
		{
			if (completeAction != null)
			{
				completeAction();
			}
			Destroy(gameObject);
		});
		
		this.Panel().DismissForward();
	}
	
	public static GameObject GetPrefab()
	{
		Utils.LoadPrefab(ref prefab, "Panels/TutorialTextPanel2");
		return prefab;
	}
	
	public static GameObject Create(Data pData, Vector3 pos, System.Action shownAction = null)
	{
		var go = ObjectUtils.CreateGameObject(GetPrefab(), pos.x, pos.y, pos.z);
		go.GetComponent<TutorialTextPanel2>().Init(pData);
		go.GetComponent<TutorialTextPanel2>().Show(shownAction);

		return go;
	}
	
	public static void DestroyPanel(int panelId)
	{
		var panels = SceneUtils.FindObjectsOfType<TutorialTextPanel2>();
		
		foreach (var pan in panels)
		{
			// Every panel with a matching id is hidden, not just the first one.
			if (pan.GetData().PanelId == panelId)
			{
				pan.Hide(null);
			}
		}
	}
	
	public static void DestroyAll()
	{
		var panels = SceneUtils.FindObjectsOfType<TutorialTextPanel2>();
		
		foreach (var pan in panels)
		{
			pan.Hide(null);
		}
	}
}
