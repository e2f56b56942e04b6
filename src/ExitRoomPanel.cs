/*
 * Shows the results panel after a room search, covering found items, search time, pass/fail
 * status, reward view and score and ranking widgets. Create instantiates the prefab, runs Init and
 * then Show. Show registers PANEL_NAME with the window state, adds a dark backdrop and plays the
 * bring-in transition. Pressing either close button runs OnClose, which updates counters, rewards
 * and tutorial steps and then calls Hide. Once the dismiss transition ends, Hide unregisters the
 * window, removes the backdrop, runs the caller's callback, unloads memory and destroys the panel.
 */
using UnityEngine;
using System;
using Veltafen.Quests;
using Veltafen.DataResources;
using Veltafen.Data;
using System.Collections.Generic;

[AddComponentMenu("Game/EnterRoom/Exit room panel")]
[RequireComponent(typeof(UIPanel))]
public class ExitRoomPanel : Singleton<ExitRoomPanel>, IPanel, IGameObject, IHudPanel<ExitRoomPanel.InitData>
{
	/// <summary>
	/// This is the window-state key. Show adds it, and both Hide and OnDisable remove it.
	/// </summary>
	public const string PANEL_NAME = "EXIT_ROOM_PANEl";
	#region Public fields

	#region Init data class
	public class InitData
	{
		public List<CollectionElementData> Elements { get; set; }

		public List<ChargeElementData> ChargeElements { get; set; }

		public List<WeaponData> WeaponsElements { get; set; }

		public List<IngredientData> Ingredients { get; set; }

		public Location Location { get; set; }

		public List<RecordData> Records { get; set; }

		public float SearchTime { get; set; }

		public SearchResultStatus Status { get; set; }

		public RewardRoomManager Manager { get; set; }

		public int NumberTotal { get; set; }

		public int NumberFounded { get; set; }

		public int CurrentScore { get; set; }
	}
	#endregion
	
	#region Controls class
	[Serializable]
	public class Controls : BaseViewControls<InitData>
	{
		public UIScrollList elementsList;

		public EnterRoomRoomInfo roomInfo;

		public ExitPanelRewardView rewardView;

		public UIButton closeBigButton;

		public UIButton closeSmallButton;

		public SpriteText searchTime;

		public SpriteText statusText;

		public GameObject elementViewPrefab;

		public AllTopInfo allTopInfo;
		
		public PlayerTopInfo playerTopInfo;

		public PlayerCurrentScoreView playerCurrentScoreView;

		public MarketView marketView;

		public SpriteText roomNameText;

		public GameObject notFindObject;

		public EnterAgainButton enterAgainButton;

		/// <summary>
		/// Only the small close button is disabled; the big one still closes the panel.
		/// </summary>
		public void DisableTutorialControls()
		{
			closeSmallButton.controlIsEnabled = false;
		}
		
		/// <summary>
		/// Each of the four item lists must be non-null, because the success paths read their Count
		/// without checks.
		/// </summary>
		public override void Init (InitData data, IGameObject parent)
		{
			base.Init (data, parent);
			
			allTopInfo.Init(data.Location.GetId());
			playerTopInfo.Init(data.Location.GetId());
			playerCurrentScoreView.Init(new PlayerCurrentScoreView.Data() {
				CurrentScore = data.CurrentScore, 
				LocationId = data.Location.GetId()});
			
			marketView.Init("exitroom_advertisement");
			enterAgainButton.Init(data.Location);

			// On success, one row is built from elementViewPrefab for each item, in the order
			// collection, charge, weapon, ingredient. On failure the list is cleared instead.
			if (data.Status == SearchResultStatus.success)
			{			
				for (int i = 0; i < data.Elements.Count; i++)
				{
					var element = elementsList.CreateItem(elementViewPrefab);
					element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data () {
						Icon = data.Elements[i].GetTexture(),
						Name = data.Elements[i].GetName()});
				}

				for (int i = 0; i < data.ChargeElements.Count; i++)
				{
					var element = elementsList.CreateItem(elementViewPrefab);
					element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data () {
						Icon = data.ChargeElements[i].GetTexture(),
						Name = data.ChargeElements[i].GetName()});
				}

				for (int i = 0; i < data.WeaponsElements.Count; i++)
				{
					var element = elementsList.CreateItem(elementViewPrefab);
					element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data () {
						Icon = data.WeaponsElements[i].GetTexture(),
						Name = data.WeaponsElements[i].GetName()});
				}

				for (int i = 0; i < data.Ingredients.Count; i++)
				{
					var element = elementsList.CreateItem(elementViewPrefab);
					element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data () {
						Icon = data.Ingredients[i].GetTexture(),
						Name = data.Ingredients[i].GetName()});
				}
			}
			else
			{
				elementsList.ClearList(true);
			}
			
			roomInfo.Init(data.Location.GetId());

			// A failed search blanks all reward labels and resets the score view after it was
			// initialised above.
			if (data.Status == SearchResultStatus.success)
			{
				rewardView.Init(data.Location);
			}
			else
			{
				rewardView.InitWithFailStatus();
				playerCurrentScoreView.Reset();
			}

			closeBigButton.SetValueChangedDelegate(OnClose);
			closeSmallButton.SetValueChangedDelegate(OnClose);
			
			// Only the minute and second components are shown. For example, 3700 s is 1 h 1 min 40
			// s, which shows as minutes 1 and seconds 40, with the hour dropped.
			TimeSpan ts = TimeSpan.FromSeconds(data.SearchTime);
			searchTime.Text = TextUtils.FormatTime(ts.Minutes, ts.Seconds);

			if (data.Status == SearchResultStatus.success)
			{
				statusText.Text = Localization.GetText("status_success");

				// The "nothing found" marker shows either on success with all four lists empty or
				// on any failure.
				if (data.Elements.Count == 0 && data.ChargeElements.Count == 0 && data.WeaponsElements.Count == 0 && data.Ingredients.Count == 0)
				{
					notFindObject.gameObject.SetActiveRecursively(true);
				}
				else
				{
					notFindObject.gameObject.SetActiveRecursively(false);
				}
			}
			else
			{
				statusText.Text = Localization.GetText("status_fail");

				notFindObject.gameObject.SetActiveRecursively(true);
			}

			roomNameText.Text = data.Location.GetName();
		}
		
		public override void Reset ()
		{
			elementsList.ClearList(true);
			roomInfo.ResetView();
			rewardView.ResetView();
		}
		
		#region Handlers

		/// <summary>
		/// Handles both close buttons. It increments a success or fail counter, passes this panel's
		/// data to the reward manager if one is set, and advances tutorial steps ms_206 or ms_107.
		/// Then it hides the panel and runs the follow-up work in Hide's callback.
		/// </summary>
		private void OnClose(IUIObject btn)
		{
			if (data != null)
			{
				switch((SearchResultStatus)data.Status)
				{
				case SearchResultStatus.success:
					Game.GetGameCountersManager().IncreaseCounter("AC_SUCCESS_N_SEARCH", 1);
					if (Game.GetManualManager().IsQuestsGenerationAllowed()
						&& Game.GetPlayerStats().GetLevel() >= 6)
					{
					}
					break;
				case SearchResultStatus.fail:
					Game.GetGameCountersManager().IncreaseCounter("AC_FAIL_N_SEARCH", 1);
					if (Game.GetManualManager().IsQuestsGenerationAllowed()
						&& Game.GetPlayerStats().GetLevel() >= 6)
					{
					}
					break; 
				}
			}
			
			if (data.Manager != null)
			{
				data.Manager.GetRoomRewards(data);
			}
			
			if (Game.GetManualManager().GetCurrentStep() == "ms_206")
			{
				Game.GetManualManager().close_exit_room_panel_button_clicked_when_ms_206();
			}
			
			if (Game.GetManualManager().GetCurrentStep() == "ms_107")
			{
				Game.GetManualManager().close_exit_search_panel_clicked_when_ms_107();
			}
			
			// This callback runs after the dismiss transition finishes, before
			// MemoryManager.Unload and before the panel object is destroyed.
			parent.GetGameObject().GetComponent<ExitRoomPanel>().Hide((t) => {

				if (data.Status == SearchResultStatus.success)
				{
					// Success regenerates the location mode for this room and refreshes the game.
					// Analytics events are sent only when GetSingleton(false) returns an instance.
					Game.GetPlayerLocationsManager().GenerateNewLocationMode(data.Location.GetId());
					
					Singleton<GameController>.GetSingleton().UpdateGame();
					if (Singleton<XCODE>.GetSingleton(false))
					{
						Singleton<XCODE>.GetSingleton().SendRoomSuccessEvent(data.Location.GetId());
						Singleton<XCODE>.GetSingleton().SendRoomTime(data.Location.GetId(), data.SearchTime);
					}

					// Quest hooks fire only when the quest is running and accepted and the room id
					// matches: 9 for MQ0003 and 14 for MQ0005.
					var mq0003 = Game.GetQuestManager().GetQuest("MQ0003");
					if (mq0003.IsRunning()
						&& data.Location.GetId() == 9 
						&& mq0003.GetState().IsAccepted())
					{
						Game.GetManualManager().GetMQ0003Controller().SuccessfullSearchInLocation9();
					}
					
					var mq0005 = Game.GetQuestManager().GetQuest("MQ0005");
					if (mq0005.IsRunning()
						&& data.Location.GetId() == 14 
						&& mq0005.GetState().IsAccepted())
					{
						Game.GetManualManager().GetMQ0005Controller().ShowersSuccessfullyExplored();
					}
					if (data.SearchTime <= 20.0f)
					{
					}
					else if (data.SearchTime <= 30.0f)
					{
					}
					else if (data.SearchTime <= 60.0f)
					{					
					}
				}
				else
				{
					if (Singleton<XCODE>.GetSingleton(false))
						Singleton<XCODE>.GetSingleton().SendRoomFailEvent(data.Location.GetId());
				}
			});
		}
		#endregion
	}
	#endregion
	
	public Controls controls;
	#endregion
	
	#region Main logic vars

	private InitData initData;

	/// <summary>
	/// Show compares this with the room-enter count. When the count equals 15, it is reset to 0;
	/// otherwise it is incremented.
	/// </summary>
	public int adShowFrequence = 15;

	/// <summary>
	/// The banner counter is incremented on each Show until it equals this value, and then it is
	/// left unchanged.
	/// </summary>
	public int bannerShowFrequence = 2;

	/// <summary>
	/// Show creates the backdrop one unit behind the panel on z, and Hide destroys it.
	/// </summary>
	private DarkTextureManager dark = new DarkTextureManager();
	#endregion
	
	#region Constructors

	#endregion

	#region Monobehaviour
		
	/// <summary>
	/// This keeps PANEL_NAME from staying registered if the panel is disabled without going through
	/// Hide.
	/// </summary>
	private void OnDisable()
	{
		if (Game.GetWindowState().ExistWindow(PANEL_NAME))
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
	}
	#endregion
	
	#region Methods

	public RewardRoomManager GetRewardManager()
	{
		return initData.Manager;
	}
	
	public void Init (InitData initData)
	{
		this.initData = initData;
		
		controls.Init(initData, this);
	}
	
	public InitData GetInitData()
	{
		return initData;
	}
	
	public void Show(Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);

		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

		// The temporary delegate runs once, when the bring-in transition completes.
		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {			
			if (completeAction != null)
				completeAction();
			
			if (Game.GetManualManager().GetCurrentStep() == "ms_206")
			{
				Game.GetManualManager().exit_room_panel_did_showed_when_ms_206();
			}
			
			if (Game.GetManualManager().GetCurrentStep() == "ms_107")
			{
				Game.GetManualManager().exit_search_panel_showed_when_ms_107();
			}
			// The counter runs 1…15 across Shows. The Show that finds 15 resets it to 0 and skips
			// the banner counter.
			if (Game.GetPlayerStats().GetRoomEnterCount() == adShowFrequence)
			{
				
				Debug.Log("ENTER ROOM COUNT : " + Game.GetPlayerStats().GetRoomEnterCount());

				Game.GetPlayerStats().SetRoomEnterCount(0);
			}
			else
			{				
				Game.GetPlayerStats().SetRoomEnterCount();
				
				Debug.Log("ENTER ROOM COUNT : " + Game.GetPlayerStats().GetRoomEnterCount());
				
				if (Game.GetPlayerStats().GetRoomEnterCountForBanner() != bannerShowFrequence)
				{
					Game.GetPlayerStats().SetRoomEnterCountForBanner();
				}
			}
		});
		
		if (Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
		}
		
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	/// <summary>
	/// The order is: unregister the window, remove the backdrop, run the callback, unload, then
	/// destroy. The callback therefore still sees a live panel.
	/// </summary>
	public void Hide(System.Action<object> completeAction)
	{
		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {			
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			dark.Destroy();
			
			if (completeAction != null)
				completeAction(null);
			
			Singleton<MemoryManager>.GetSingleton().Unload();

			Destroy(gameObject);
		});
		
		if (Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
		}
		
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	/// <summary>
	/// Clears every control reference and then releases the panel prefab through PrefabsHolder.
	/// </summary>
	private void OnDestroy()
	{
		controls.elementsList = null;
		controls.roomInfo = null;
		controls.rewardView = null;
		controls.closeBigButton = null;
		controls.closeSmallButton = null;
		controls.searchTime = null;
		controls.statusText = null;
		controls.elementViewPrefab = null;
		controls.allTopInfo = null;
		controls.playerTopInfo  = null;
		controls.playerCurrentScoreView = null;
		controls.marketView = null;
		controls.roomNameText = null;
		controls.notFindObject = null;
		controls = null;

		PrefabsHolder.UnloadExitRoomPanelPrefab();
	}
		
	public void DisableTutorialControls()
	{
		controls.DisableTutorialControls();
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}
	#endregion

	#region Static methods

	/// <summary>
	/// The panel is always spawned at the fixed position (0, 120, -30) and shown with no completion
	/// callback.
	/// </summary>
	public static void Create(InitData data)
	{
		GameObject go = (GameObject)GameObject.Instantiate(PrefabsHolder.GetExitRoomPanelPrefab(), new Vector3(0, 120, -30.0f), Quaternion.identity);
		go.GetComponent<ExitRoomPanel>().Init(data);
		go.GetComponent<ExitRoomPanel>().Show(null);
	}
	#endregion
}
