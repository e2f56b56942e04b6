/*
 * Builds and runs the enter-room panel for one location. It shows a scrolling list of the
 * location's collection elements and ingredients, the room info, rank tables, an advertisement
 * view and the enter button that matches whether the location is opened. Create instantiates the
 * prefab, calls Init to fill Controls, then calls Show to register the window, darken the
 * background and play the bring-in transition. Hide plays the dismiss transition and, when it
 * ends, unregisters the window, removes the darkening, runs the callback and destroys the panel.
 * The enter buttons call Hide so their scene loads afterwards.
 */
using System.Collections.Generic;

using UnityEngine;

using Veltafen.Data;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu ("Game/EnterRoom/Panel")]
public class EnterRoomPanel : Singleton<EnterRoomPanel>, IPanel, IGameObject, IHudPanel<EnterRoomPanel.InitData>
{		
	/// <summary>
	/// Key under which the panel is registered in the window state while it is shown.
	/// </summary>
	public const string PANEL_NAME = "ENTER_ROOM_PANEL";
	
	#region Interface's structures
	
	public class InitData
	{
		public List<RecordData> Records { get; set; }
		public int LocationId { get; set; }
	}

	[System.Serializable]
	public class Controls : BaseViewControls<InitData>
	{
		public UIScrollList elementsList;
		
        public EnterRoomRoomInfo roomInfo;
		
		public EnterOpenedRoomButton openedRoomButton;
		public EnterClosedRoomButton closedRoomButton;
		
		public SpriteText roomName;
		
		public UIButton closeSmallButton;
		public UIButton closeBigButton;
		
		public GameObject collectionElementDataViewContainerPrefab;
		public GameObject ingredientDataVievContainerPrefab;
		
		public AllTopInfo allTopInfo;
		public PlayerTopInfo playerTopInfo;
		
		public MarketView marketView;
		
	    public override void Init (InitData data, IGameObject parent)
	    {
	        base.Init (data, parent);
			
			closeSmallButton.SetValueChangedDelegate(OnClose);
			closeBigButton.SetValueChangedDelegate(OnClose);
			
			// Collection elements come first in the list and ingredients after them, each row
			// built from its own prefab.
			List<CollectionElementData> elements = Game.GetCollectionResourceManager().GetCollectionElementDatasForLocation(data.LocationId);
			
			Debug.Log("Location Id = "+data.LocationId);
			List<IngredientData> ingrediends = Res.GetStoreResourceManager().GetIngredientManager().GetIngredientDatasForLocation(data.LocationId);
			
			IUIListObject item;
			
			for(int i = 0; i < elements.Count; ++i)
			{
				CollectionElementDataViewContainer.InitData initData = new CollectionElementDataViewContainer.InitData()
				{
					LocationId = data.LocationId,
					Data=elements[i]
				};
				// Each item is created inside the scroll list from the prefab, then initialised
				// through the component on that item.
				item = elementsList.CreateItem(collectionElementDataViewContainerPrefab);
				item.gameObject.GetComponent<CollectionElementDataViewContainer>().Init(initData);
			}
			
			for(int i = 0; i < ingrediends.Count; ++i)
			{
				Debug.Log(" ingredient "+ingrediends[i].GetName().ToString()+" with id "+ingrediends[i].GetId());
				IngredientDataViewContainer.InitData initData = new IngredientDataViewContainer.InitData()
				{
					Data = ingrediends[i]
				};
				item = elementsList.CreateItem(ingredientDataVievContainerPrefab);
				item.gameObject.GetComponent<IngredientDataViewContainer>().Init(initData);
			}
			
			roomInfo.Init(data.LocationId);
			
			Location loc = Res.GetLocationManager().GetLocation(data.LocationId);
			
			// A closed location opens by itself once the player's level reaches its minimum and
			// the manual is completed. Doing this before the button choice below means such a
			// player sees the enter button, not the purchase button.
			if(
				!Game.GetPlayerLocationsManager().IsOpened(data.LocationId) && 
				Game.GetPlayerStats().GetLevel() >= loc.GetUnlockInfo().GetMinLevel() &&
				Game.GetManualManager().IsManualCompleted()
			)
			{
				Game.GetPlayerLocationsManager().Open(data.LocationId);
			}
			
			// Exactly one of the two enter buttons stays active: the closed-room button while the
			// location is still locked, otherwise the opened-room button.
			if(!Game.GetPlayerLocationsManager().IsOpened(data.LocationId))
			{
				openedRoomButton.gameObject.SetActiveRecursively(false);
				closedRoomButton.Init(data.LocationId);
			}
			else
			{
				openedRoomButton.Init(data.LocationId);	
				closedRoomButton.gameObject.SetActiveRecursively(false);	
			}
			
			roomName.Text = loc.GetName();
			
			allTopInfo.Init(data.LocationId);
			playerTopInfo.Init(data.LocationId);
			
			marketView.Init("enterroom_advertisement");
	    }
		
		
		/// <summary>
		/// Reads the location id from the data stored by Init, so it must run after Init.
		/// </summary>
		private void InitTutorialControls()
		{
			//Close buttons must not close this panel.
			closeSmallButton.controlIsEnabled = false;
            closeBigButton.controlIsEnabled = false;
			
			// Closed location tutorial button must be hidden
			closedRoomButton.gameObject.SetActiveRecursively(false);
			
			openedRoomButton.InitTutorial(this.data.LocationId);
		}
		
		private void OnClose(IUIObject btn)
		{
			// Closing goes through the panel's Hide with no callback, so it only dismisses and
			// destroys the panel.
			parent.GetGameObject().GetComponent<EnterRoomPanel>().Hide(null);
		}
		
	    public override void Reset ()
	    {
	    }
	    
	}
	
	#endregion	

	public Controls controls;
	
	#region Non Interface's methods

	/// <summary>
	/// Darkening overlay, created behind the panel in Show and destroyed when the hide transition
	/// ends.
	/// </summary>
	private DarkTextureManager dark = new DarkTextureManager();
	
	#region MonoBehaviour

	/// <summary>
	/// Drops the references held by Controls and unloads the panel prefab once this instance is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		controls.elementsList = null;
		controls.roomInfo = null;
		controls.openedRoomButton = null;
		controls.closedRoomButton = null;
		controls.roomName = null;
		controls.closeSmallButton = null;
		controls.closeBigButton = null;
		controls.collectionElementDataViewContainerPrefab = null;
		controls.ingredientDataVievContainerPrefab = null;
		controls.allTopInfo = null;
		controls.playerTopInfo = null;
		
		controls.marketView = null;

		controls = null;
		
		PrefabsHolder.UnloadEnterRoomPanelPrefab();
	}

	#endregion

	
	#endregion

	
	public void Init(InitData initData)
	{
		controls.Init(initData, this);
	}

	public void Show(System.Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);
		// The overlay is centred and placed one unit behind the panel on z.
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z+1));			
		// The callback runs when the bring-in transition ends, not when Show returns.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) 
		{
			if(completeAction != null) completeAction();
		});

		// Play Sound
		if(SoundManager.Instance) SoundManager.Instance.PlayPanelAppear();

		GetComponent<UIPanel>().StartTransition("Bring In Forward");
		
	}

	public void Hide(System.Action<object> completeAction)
	{
		// Teardown waits for the dismiss transition to end. The window is unregistered and the
		// overlay removed before the callback runs, so a scene load started by the callback finds
		// the panel already out of the window state.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) 
		{
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			
			
			if(completeAction != null) completeAction(null);
			MemoryManager.Instance.Unload();
			Destroy(this.gameObject);

		});
		
		// Play Sound
		if(SoundManager.Instance) SoundManager.Instance.PlayPanelDisappear();

		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	public GameObject GetGameObject()
	{
		return this.gameObject;
	}

	public static void Create(InitData data)
	{
		// Both overloads spawn the panel at (0, 120, -30). This one shows it without a completion
		// callback.
		GameObject pfb = (GameObject)Instantiate(PrefabsHolder.GetEnterRoomPanelPrefab(), new Vector3(0f,120f,-30f), Quaternion.identity);
		
		pfb.GetComponent<EnterRoomPanel>().Init(data);            
		pfb.GetComponent<EnterRoomPanel>().Show(null);
	}
	
	public static void Create(InitData data, System.Action actionWhenShowed)
	{
		GameObject pfb = (GameObject)Instantiate(PrefabsHolder.GetEnterRoomPanelPrefab(), new Vector3(0f,120f,-30f), Quaternion.identity);

		pfb.GetComponent<EnterRoomPanel>().Init(data);            
		pfb.GetComponent<EnterRoomPanel>().Show(actionWhenShowed);
	}
}

/// <summary>
/// Treats two records as equal when they share a user id, and hashes only that id to match. With
/// this comparer, a set or Distinct call keeps one record per user id.
/// </summary>
public class RecordDataEqualityComparer : System.Collections.Generic.IEqualityComparer<RecordData>
{		
	public bool Equals(RecordData x, RecordData y)
	{			
		if(x.GetUserId() == y.GetUserId())
			return true;
		return false;
	}
	
	public int GetHashCode(RecordData obj)
	{		
		return obj.GetUserId().GetHashCode();
	}
}
