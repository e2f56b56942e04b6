/*
 * Runs the HUD that stays across scenes: a strip of player stats and a bar of feature buttons that
 * open panels. Awake keeps only the first instance and builds the button list and profile prefabs.
 * OnEnable and Start subscribe to stats, game state and room change handlers, and each HudButton
 * reports itself through OnHudButtonEnabled to get its click handler. Stat events go through
 * OnPlayerStatsChanged into HUDPlayerInfo, which writes text or passes values to NumberText.
 * Network-backed buttons spawn a wait object, register reply handlers, then send the request and
 * open their panel from the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Data;
using Veltafen.PlayerAPI;
using System;

/// <summary>
/// Unity adds these components with the panel. OnEnable, Start, Show and Hide fetch them with
/// GetComponent and expect to find them.
/// </summary>
[RequireComponent(typeof(PlayerStatsChangedHandler))]
[AddComponentMenu("HUD/HUD Panel")]
[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(GameStateChangedHandler))]
public class HUDPanel : Singleton<HUDPanel>,IPanel
{
    /// <summary>
    /// Inspector-assigned group of stat texts. Its Set methods are the only writers of the
    /// displayed stats in this class.
    /// </summary>
    public HUDPlayerInfo playerInfo;
    /// <summary>
    /// Supplies the help and settings buttons that OnEnable wires. The other buttons get their
    /// handlers through OnHudButtonEnabled.
    /// </summary>
    public HUDButtonsInfo buttonsInfo;
    /// <summary>
    /// Parent transform for the button list prefab that Awake instantiates and centres at local
    /// zero.
    /// </summary>
    public UnityEngine.GameObject buttonListContainer;
    public UnityEngine.GameObject ProfileContainer;
	/// <summary>
	/// The UIScrollList taken from the instantiated button list prefab. Awake also marks its game
	/// object DontDestroyOnLoad.
	/// </summary>
	private UIScrollList buttonList;
	/// <summary>
	/// Flipped only inside the completion delegates of Show and Hide, so while a transition runs it
	/// still holds the previous state.
	/// </summary>
	private bool hudVisible = true;
    /// <summary>
    /// Each HudButton serializes one of these values. OnHudButtonEnabled has a case for every
    /// value.
    /// </summary>
    public enum HudButtonType
    {
        inventory,
        store,
        collections,
        famehall,
        journal,
        wall,
        gifts,
        in_room,
        achievments,
        more_games,
        alchemy
    }
	/// <summary>
	/// Static, so it outlives any single instance. The first Awake sets it, every later instance
	/// destroys itself, and nothing here resets it.
	/// </summary>
	private static bool started=false;
    public DarkTextureManager dark = new DarkTextureManager();
    /// <summary>
    /// Runs each time the component is enabled. It subscribes to stat changes, wires the help and
    /// settings buttons, and lets playerInfo hook up its add-currency buttons.
    /// </summary>
    private void OnEnable()
    {
        this.GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
        buttonsInfo.helpButton.SetValueChangedDelegate(OnHelpButton);
        buttonsInfo.settingsButton.SetValueChangedDelegate(OnSettingsButton);
        playerInfo.Init();
    }

    /// <summary>
    /// Called by HudButton.OnEnable with the button's serialized type. It attaches the matching
    /// click handler, for example famehall gets OnStoryCollectionButton.
    /// </summary>
    public void OnHudButtonEnabled(HUDPanel.HudButtonType bType,UIButton btn){
        switch (bType) {
            case HUDPanel.HudButtonType.inventory:
                btn.SetValueChangedDelegate(OnInventoryButton);
            break;
            case HUDPanel.HudButtonType.store:
                btn.SetValueChangedDelegate(OnStoreButton);
            break;
            case HUDPanel.HudButtonType.collections:
                btn.SetValueChangedDelegate(OnCollectionsButton);
            break;
            case HUDPanel.HudButtonType.famehall:
                btn.SetValueChangedDelegate(OnStoryCollectionButton);
            break;
            case HUDPanel.HudButtonType.wall:
                    btn.SetValueChangedDelegate(OnWallButton);
            break;
            case HUDPanel.HudButtonType.journal:
                btn.SetValueChangedDelegate(OnJournalButton);
            break;
            case HUDPanel.HudButtonType.gifts:
                    btn.SetValueChangedDelegate(OnGiftsButton);
            break;
            case HUDPanel.HudButtonType.in_room:
                btn.SetValueChangedDelegate(OnInRoomButton);
            break;
            case HUDPanel.HudButtonType.achievments:
                btn.SetValueChangedDelegate(OnAchievmentsButton);
            break;
            case HUDPanel.HudButtonType.more_games:
                btn.SetValueChangedDelegate(OnMoreGamesButton);
            break;
            case HUDPanel.HudButtonType.alchemy:
                btn.SetValueChangedDelegate(OnAlchemyButton);
            break;

        }
    }

	/// <summary>
	/// On Escape, opens one settings panel. Nothing opens if a matching panel already exists, so
	/// repeated presses do not stack panels.
	/// </summary>
	void Update(){
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // In scenes 1, 2, 3, 5, 8 and 15 the plain SettingsPanel is used. It opens only when
            // none exists.
            if (Singleton<SceneManager>.GetSingleton(false).sceneId == 1
                || Singleton<SceneManager>.GetSingleton(false).sceneId == 2
                || Singleton<SceneManager>.GetSingleton(false).sceneId == 3
                || Singleton<SceneManager>.GetSingleton(false).sceneId == 5
                || Singleton<SceneManager>.GetSingleton(false).sceneId == 8
                || Singleton<SceneManager>.GetSingleton(false).sceneId == 15) {
                if (!Singleton<SettingsPanel>.GetSingleton(false)) {
                    SettingsPanel.Create();
                }
            } else {
                // In all other scenes GameSettingsPanel opens only when neither settings panel
                // exists.
                if (!Singleton<GameSettingsPanel>.GetSingleton(false) && !Singleton<SettingsPanel>.GetSingleton(false)) {
                    Debug.Log(Singleton<SettingsPanel>.GetSingleton(false));
                    GameSettingsPanel.Create();
                }

            }
        }
	}

    /// <summary>
    /// Like the other gated handlers, it does nothing until IsManualCompleted returns true. It
    /// opens its panel only when ExistWindows reports no open window.
    /// </summary>
    void OnAlchemyButton(IUIObject btn) {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        if (!Game.GetWindowState().ExistWindows()) { 
            AlchemyPanel.Create();
        }
    }

    /// <summary>
    /// Fills every stat field from one param. Gold and silver pass isInit true.
    /// </summary>
    public void Init(PlayerStatsParam param)
    {
        playerInfo.SetExp(param);
        playerInfo.SetGold(param, true);
        playerInfo.SetHealth(param);
        playerInfo.SetLevel(param);
        // In a standalone build the name comes from the current save profile instead of the stats
        // param.
        if (CrSettings.EnableStandaloneBuild) {
            playerInfo.SetName(SaveManager.CurrentProfile.Name);
        } else {
            playerInfo.SetName(param);
        }
        playerInfo.SetSilver(param, true);
    }

    /// <summary>
    /// Opens without the manual gate or the open-window check used by most other buttons.
    /// </summary>
    void OnSettingsButton(IUIObject btn)
    {
        SettingsPanel.Create();
    }

    void OnAchievmentsButton(IUIObject btn) {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        if (!Game.GetWindowState().ExistWindows()) {
            AchievmentParentPanel.Create();
        }
    }

    public void OnLevelWasLoaded(int lvlv) {
        if (Singleton<SceneManager>.GetSingleton(false) && Singleton<GameController>.GetSingleton(false) && Singleton<GameController>.GetSingleton(false).GameInitialized) {
            Veltafen.DataResources.LocationType type = Veltafen.DataResources.Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
            if (Singleton<NetworkManager>.GetSingleton(false)) {
            }
        }
    }



    void OnRoomWillBeChanged(int current, int target) {
        
    }


    /// <summary>
    /// Routes a single stat change to the matching playerInfo setter. Stat types without a case are
    /// ignored.
    /// </summary>
    void OnPlayerStatsChanged(PlayerStatsParam param)
    {
        switch (param.StatsType) {
            case StatsType.exp:
                playerInfo.SetExp(param);
            break;
            case StatsType.gold:
                playerInfo.SetGold(param,false);
            break;
            case StatsType.health:
                playerInfo.SetHealth(param);
            break;
            // A level change also redraws health, whose text includes GamePlay.GetMaxHealth().
            case StatsType.level:
                playerInfo.SetLevel(param);
                playerInfo.SetHealth(param);
            break;
            case StatsType.max_health:
                playerInfo.SetHealth(param);
            break;
            case StatsType.name:
                playerInfo.SetName(param);
            break;
            case StatsType.silver:
                playerInfo.SetSilver(param,false);
            break;
            // The all type does a full refresh through Init.
            case StatsType.all:
                Init(param);
            break;
        }
    }

    /// <summary>
    /// Does nothing, and never calls completeAction, when the HUD is already visible. Otherwise it
    /// runs the "Dismiss Forward" transition and sets hudVisible and calls completeAction only when
    /// that transition completes.
    /// </summary>
    public void Show(System.Action completeAction = null) { 
        if (!hudVisible) {
            this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                hudVisible = true;
                if (completeAction != null) {
                    completeAction();
                }
            });
            this.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
    } 

    /// <summary>
    /// Mirror of Show: it runs "Bring In Forward" when visible. On completion it clears hudVisible
    /// and calls completeAction with null.
    /// </summary>
    public void Hide(System.Action<object> completeAction = null) {
        if (hudVisible) {
            this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                hudVisible = false;
                if (completeAction != null) {
                    completeAction(null);
                }
            });
            this.GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }
    }

    /// <summary>
    /// A second HUD instance is destroyed before it builds anything. The first one persists across
    /// loads and instantiates the button list and profile prefabs from paths given by CrSettings.
    /// </summary>
    void Awake() {
		if (started) {
			Destroy (gameObject);
			return;
		}
		started=true;
		DontDestroyOnLoad(gameObject);
        GameObject buttonListGo = Instantiate(Resources.Load(CrSettings.getHudPanelPath())) as GameObject;
        buttonListGo.transform.parent = this.buttonListContainer.transform;
        buttonListGo.transform.localPosition = Vector3.zero;
        buttonList = buttonListGo.GetComponent<UIScrollList>();

        GameObject prGo = Instantiate(Resources.Load(CrSettings.getProfilePanelPath())) as GameObject;
        prGo.transform.parent = ProfileContainer.transform;
        prGo.transform.localPosition = Vector3.zero;
		DontDestroyOnLoad(buttonList.gameObject);
    }

    /// <summary>
    /// Subscriptions to game state and room changes are made here rather than in OnEnable.
    /// </summary>
    void Start() {
        GetComponent<GameStateChangedHandler>().RegisterAction(OnGameStateChanged);
        GetComponent<RoomWillBeChangedHandler>().RegisterAction(OnRoomWillBeChanged);
    }

    /// <summary>
    /// The HUD hides in search locations and reappears on any other location type. The hudVisible
    /// checks skip a call when the HUD is already in the wanted state.
    /// </summary>
    void OnGameStateChanged(GameStateParam param) {
        if (param.LocationType == LocationType.search) {
            if (hudVisible) { 
                Hide();
            }
        } else if (!hudVisible) {
            Show();
        }
    }

    /// <summary>
    /// Chooses a scene to load from the location types of the current scene and the previous room,
    /// then calls ObjectUtils.LoadLevel.
    /// </summary>
    void OnInRoomButton(IUIObject btn) 
    {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        int currentId = Singleton<SceneManager>.GetSingleton(false).GetSceneId();
        int prevId = Game.GetGameState().GetPrevRoomId();
        LocationType currlType = Res.GetLocationManager().GetLocationType(currentId);
        LocationType prevlType = Res.GetLocationManager().GetLocationType(prevId);

        // If the current scene has a non-default location type, scene 15 loads. Otherwise it goes
        // back to the previous room, except when that room's type is default or search, where
        // scene 2 loads. For example, current default and previous search gives scene 2.
        if (currlType != default(LocationType)) {
            ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(15));
        } else {
            if (prevlType == default(LocationType) || prevlType == LocationType.search) {
                ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(2));
            } else {
                ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(prevId));
            }
        }
    }

    void OnStoryCollectionButton(IUIObject btn) 
    {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        if (!Game.GetWindowState().ExistWindows()) {
            Famehall.Create();
        }
    }

    /// <summary>
    /// Inventory opens on the Bonuses tab.
    /// </summary>
    void OnInventoryButton(IUIObject btn) 
    {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        if (!Game.GetWindowState().ExistWindows()) {
            Inventory.Create(OpenedTabType.Bonuses);
        }
    }

    /// <summary>
    /// Notifies the manual manager first, then picks the shop tab from the MQ0002 and MQ0008 quest
    /// states.
    /// </summary>
    void OnStoreButton(IUIObject btn) 
    {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        if (!Game.GetWindowState().ExistWindows()) {
            Game.GetManualManager().store_button_clicked_when_MQ00002_stage_0();
            Veltafen.Quests.Quest mq02 = Game.GetQuestManager().GetQuest("MQ0002");
            Veltafen.Quests.Quest mq08 = Game.GetQuestManager().GetQuest("MQ0008");
            // MQ0002 running below stage 20 takes priority. It opens Bonuses with the manual
            // manager's arrow callback.
            if (mq02.IsRunning() && mq02.GetStage() < 20) {
                Shop.Create(OpenedTabType.Bonuses, Game.GetManualManager().create_attention_potion_store_bonus_arrow);
            } else if (mq08.IsRunning()) {
                Game.GetManualManager().GetMQ0008Controller().DestroyHudPanelArrow();
                // The stage only moves forward. MQ0008 at stage 5 becomes 10, and stage 12 stays
                // 12.
                if (mq08.GetStage() < 10) {
                    mq08.SetStage(10);
                }
                Shop.Create(OpenedTabType.Foods);
            } else {
                Shop.Create(OpenedTabType.Tools);
            }
        }
    }

    /// <summary>
    /// Opens the collection panel, removes the HUD arrow, and advances MQ0006 to stage 10 when it
    /// is running below that stage.
    /// </summary>
    void OnCollectionsButton(IUIObject btn)
    {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        if (!Game.GetWindowState().ExistWindows()) {
            CollectionPanel.Create();
            Game.GetManualManager().GetMQ0006Controller().DestroyHudCollectionArrow();
            Veltafen.Quests.Quest mq06 = Game.GetQuestManager().GetQuest("MQ0006");
            if (mq06.IsRunning() && mq06.GetStage() < 10) {
                mq06.SetStage(10);
            }
            
        }
    }

    /// <summary>
    /// Spawns a wait object, subscribes it to collection-loaded events, and runs owa on success.
    /// Failure and timeout only log. The collection list is read when the method starts.
    /// </summary>
    void LoadCollections(){
        if (!Game.GetWindowState().ExistWindows()) {
            GameObject waitOp = GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -100), Quaternion.identity) as GameObject;
            List<CollectionData> collections = Game.GetCollectionResourceManager().GetCollections();
            // Checks for open windows again because another window may open while the wait object
            // is pending.
            System.Action owa = delegate() {
                if (!Game.GetWindowState().ExistWindows()) {
                    GameObject go = GameObject.Instantiate(PrefabsHolder.GetCollectionPanelPrefab(), new Vector3(0, 120, -33), Quaternion.identity) as GameObject;
                    go.GetComponent<CollectionPanel>().Init(collections);
                    go.GetComponent<CollectionPanel>().Show();
                    Game.GetManualManager().GetMQ0006Controller().DestroyHudCollectionArrow();
                    Veltafen.Quests.Quest mq06 = Game.GetQuestManager().GetQuest("MQ0006");
                    if (mq06.IsRunning() && mq06.GetStage() < 10) {
                        mq06.SetStage(10);
                    }

                }
            };


            // A collections-loaded event marks the wait operation successful, which leads to owa
            // running.
            waitOp.AddComponent<CollectionsLoadedHandler> ().RegisterAction (
           delegate {
                    waitOp.GetComponent<WaitOperationObject> ().OnSuccess ();
                });
            waitOp.GetComponent<WaitOperationObject> ().Init (
            owa,
                    delegate {
                        Debug.Log ("fail operation");
                    },
                    delegate {
                        Debug.Log ("timeout operation");
                    }, 30);
        }
    }

    /// <summary>
    /// Opens the help panel directly when network features are off or news is already received.
    /// Otherwise it fetches news first.
    /// </summary>
    void OnHelpButton(IUIObject btn) 
    {
        if (!Game.GetWindowState().ExistWindows()) {
            if (!CrSettings.EnableNetworkFeature) {
                GameObject go = GameObject.Instantiate(PrefabsHolder.GetHelpPanelPrefab(), new Vector3(0, 120, -55), Quaternion.identity) as GameObject;
                go.GetComponent<Information>().Init();
                go.GetComponent<Information>().Show();
            } else {
                if (Singleton<NetworkManager>.GetSingleton(false).GetNewsManager().NewsReceived()) {
                    GameObject go = GameObject.Instantiate(PrefabsHolder.GetHelpPanelPrefab(), new Vector3(0, 120, -55), Quaternion.identity) as GameObject;
                    go.GetComponent<Information>().Init();
                    go.GetComponent<Information>().Show();
                } else {
                    GameObject waitObj = GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -100), Quaternion.identity) as GameObject;

                    System.Action act = delegate() {
                        GameObject go = GameObject.Instantiate(PrefabsHolder.GetHelpPanelPrefab(), new Vector3(0, 120, -55), Quaternion.identity) as GameObject;
                        go.GetComponent<Information>().Init();
                        go.GetComponent<Information>().Show();
                    };
                    // The help panel opens on both a news reply and a news error. Only the wait
                    // object's outcome differs.
                    waitObj.AddComponent<NewsReceivedHandler>().RegisterAction(delegate(List<Veltafen.Network.NewsData> lst) {
                        act();
                        waitObj.GetComponent<WaitOperationObject>().OnSuccess();
                    }, 
                delegate(int error) {
                        act();
                        waitObj.GetComponent<WaitOperationObject>().OnFail();
                    });
                    waitObj.GetComponent<WaitOperationObject>().Init(null, null, null, 30);
                    // The request is sent after the handler is registered so the reply has a
                    // listener.
                    Singleton<NetworkManager>.GetSingleton(false).GetNews();
                }
            }
        }
    }

    /// <summary>
    /// Shows the connection error when the internet is not reachable.
    /// </summary>
    void OnMoreGamesButton(IUIObject btn) {
        print("called more games button");
        if (Singleton<XCODE>.GetSingleton(false).IsInternetReachable()) {
        } else {
            ShowInternetConnectionError();
        }

    }

    /// <summary>
    /// Stops the highlight on every journal HudButton in the scene, even when no panel opens
    /// afterwards.
    /// </summary>
    void OnJournalButton(IUIObject btn) 
    {
        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }
        var manualArrows = SceneUtils.FindObjectsOfType<HudButton>();
        foreach (HudButton arr in manualArrows) { 
            if (arr.GetHudButtonType() == HUDPanel.HudButtonType.journal) {
                arr.GetComponent<DoubleContour>().StopEmit();
            }
        }
        if (!Game.GetWindowState().ExistWindows()) {
            // The journal is created at x 7000 and moved to x 0 five frames after its Show
            // callback fires.
            GameObject panel = GameObject.Instantiate(PrefabsHolder.GetJournalPanelPrefab(), new Vector3(7000, 120, -30), Quaternion.identity) as GameObject;
            panel.GetComponent<Journal>().Init();
            panel.GetComponent<Journal>().Show(delegate {
                Singleton<GameController>.GetSingleton(false).ExecuteAfterFrames(delegate {
                    panel.transform.position = new Vector3(0, 120, -30);
                }, 5);
            });
        }
    }

    /// <summary>
    /// On Android, it first loads the wall or shows a connection error. On any platform it then
    /// opens NetworkPanel on the Wall tab if no window exists at that point.
    /// </summary>
    public void OnWallButton(IUIObject btn) {

        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }

        if (!Game.GetWindowState().ExistWindows() && Application.platform == RuntimePlatform.Android) {
            // Loading needs both a reachable connection and an initialized player. Otherwise the
            // shared connection error is shown.
            if (Singleton<XCODE>.GetSingleton(false).IsInternetReachable() && Game.StorageManager.PlayerInitialized()) {
                print("internet reachable ok");
                LoadWall();
            } else {
                ShowInternetConnectionError();
            }
        }

        if (!Game.GetWindowState().ExistWindows()) {
            NetworkPanel.OpenedTab openedTab = NetworkPanel.OpenedTab.Wall;
            NetworkPanel.Create(openedTab);
        }
    }

    /// <summary>
    /// A localized message box whose close button has no action.
    /// </summary>
    public void ShowInternetConnectionError() {
        MessageBoxPanel.Data data = new MessageBoxPanel.Data {
            Message = Localization.GetText("verify_internet_connection"),
            PositiveButtonTitle = Localization.GetText("btn_close"),
            PositiveButtonAction = null
        };
        MessageBoxPanel.Create(data);
    }

    /// <summary>
    /// Chains two requests: GetRandomUsers, then ReadWall for the player when the users arrive. A
    /// matching wall reply succeeds and runs act. The timeout is 30.
    /// </summary>
    void LoadWall() {

        if (!Game.GetWindowState().ExistWindows()) {
            System.Action act = delegate() {
                if (!Game.GetWindowState().ExistWindows()) {
                    GameObject go = GameObject.Instantiate(PrefabsHolder.GetNetworkPanelPrefab(), new Vector3(0, 120, -30), Quaternion.identity) as GameObject;
                    go.GetComponent<NetworkPanel>().Init(null);
                    go.GetComponent<NetworkPanel>().Show();
                }
            };
            GameObject waitOp = GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -100), Quaternion.identity) as GameObject;
            // Only a wall whose id equals the local player's id counts as success. Any other wall
            // fails the operation.
            waitOp.AddComponent<WallReceivedHandler>().RegisterAction(delegate(Veltafen.Network.Wall wall) {
                if (wall.GetId() == Game.StorageManager.GetUserManager().GetPlayerId()) {
                    waitOp.GetComponent<WaitOperationObject>().OnSuccess();
                } else {
                    waitOp.GetComponent<WaitOperationObject>().OnFail();
                }
            }, delegate {
                waitOp.GetComponent<WaitOperationObject>().OnFail();
            });
            waitOp.AddComponent<RandomUsersReceivedHandler>().RegisterAction(delegate(List<UserData> lst) {
                Singleton<NetworkManager>.GetSingleton(false).ReadWall(Game.StorageManager.GetUserManager().GetPlayerId());
            }, delegate {
                waitOp.GetComponent<WaitOperationObject>().OnFail();
            });
            waitOp.GetComponent<WaitOperationObject>().Init(
            act,
                    delegate {
                        Debug.Log("fail operation");
                    },
                    delegate {
                        Debug.Log("timeout operation");
                    }, 30);


            Singleton<NetworkManager>.GetSingleton(false).GetRandomUsers();
        }
    }

    /// <summary>
    /// Mirrors OnWallButton on Android but opens no panel itself. Gift button highlights stop
    /// whenever the manual gate passes.
    /// </summary>
    void OnGiftsButton(IUIObject btn) {

        if (!Game.GetManualManager().IsManualCompleted()) {
            return;
        }

        if (!Game.GetWindowState().ExistWindows() && Application.platform == RuntimePlatform.Android) {
            if (Singleton<XCODE>.GetSingleton(false).IsInternetReachable() && Game.StorageManager.PlayerInitialized()) {
                LoadGifts();
            }else {
                MessageBoxPanel.Data data = new MessageBoxPanel.Data {
                    Message = Localization.GetText("verify_internet_connection"),
                    PositiveButtonTitle = Localization.GetText("btn_close"),
                    PositiveButtonAction = null
                };
                MessageBoxPanel.Create(data);
            }
        }
        var manualArrows = SceneUtils.FindObjectsOfType<HudButton>();
        foreach (HudButton arr in manualArrows) {
            if (arr.GetHudButtonType() == HUDPanel.HudButtonType.gifts) {
                arr.GetComponent<DoubleContour>().StopEmit();
            }
        }
    }


    /// <summary>
    /// Runs only when no window is open and the player is initialized. The reply handler gets the
    /// gift list, and a reply error logs the code and fails the operation.
    /// </summary>
    private void LoadGifts() {
        if (!Game.GetWindowState().ExistWindows() && Game.StorageManager.PlayerInitialized()) {
            // Input stays locked for the request. Fail and timeout unlock it, and so does success,
            // which then opens the gift panel unless another window opened meanwhile.
            Game.GetGameState().SetInputLocked(true);
            GameObject waitObj = GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -100), Quaternion.identity) as GameObject;
            waitObj.AddComponent<GiftsReceivedHandler>().RegisterAction(delegate(List<Veltafen.Network.GiftData> lst) {
                Game.GetGameState().SetInputLocked(false);
                if (!Game.GetWindowState().ExistWindows()) {
                    GiftPanel.Create(lst, null);
                }
                waitObj.GetComponent<WaitOperationObject>().OnSuccess();
            },
            delegate(int code) {
                Debug.Log("Gifts received error: " + code);
                waitObj.GetComponent<WaitOperationObject>().OnFail();
            });
            waitObj.GetComponent<WaitOperationObject>().Init(null, delegate {
                Game.GetGameState().SetInputLocked(false);
            }, delegate {
                Game.GetGameState().SetInputLocked(false);
            }, 60);
            // The gift request uses the player id and is sent after the handlers are in place.
            Singleton<NetworkManager>.GetSingleton(false).GetGifts(Game.StorageManager.GetUserManager().GetPlayerId());
        }
    }

    /// <summary>
    /// Public entry point into the collections flow. The handler ignores its button argument, so
    /// null is acceptable.
    /// </summary>
    public void CollectionButtonClick() {
        OnCollectionsButton(null);
    }

}

/// <summary>
/// Serializable so its text and button references are assigned in the inspector on HUDPanel.
/// </summary>
[System.Serializable]
public class HUDPlayerInfo{
    public SpriteText playerName;
    public SpriteText playerHealth;
    public SpriteText playerSilver;
    public SpriteText playerGold;
    public SpriteText playerExp;
    public SpriteText playerLevel;

    public UIProgressBar expProgressBar;

    public AddButtons addButtons;
	
    /// <summary>
    /// Must run before the add buttons are used. HUDPanel calls it from OnEnable.
    /// </summary>
    public void Init() 
    { 
        addButtons.Init();
    }

    public void SetName(PlayerStatsParam param) {
        playerName.Text = param.Name;
    }
    public void SetName(string name) {
        playerName.Text = name;
    }

    /// <summary>
    /// Without OldParam it writes plain text such as "40\100" for health 40 and max 100. With
    /// OldParam it passes old health, new health and max to NumberText in Double mode.
    /// </summary>
    public void SetHealth(PlayerStatsParam param){
        if(param.OldParam==null){
            string maxv=string.Concat(param.Health,"\\",GamePlay.GetMaxHealth());
            playerHealth.Text =maxv;
        }
        else{
            playerHealth.GetComponent<NumberText>().SetNumber(param.OldParam.Health,param.Health,GamePlay.GetMaxHealth(),1f,NumberText.NumberMode.Double);
        }
    }

    /// <summary>
    /// Without OldParam the value is written as text. With OldParam, old and new values go to
    /// NumberText with max 0 in Single mode.
    /// </summary>
    public void SetSilver(PlayerStatsParam param,bool isInit){
        if(param.OldParam==null){
            playerSilver.Text =param.Silver.ToString();
        }
        else{
            playerSilver.GetComponent<NumberText>().SetNumber(param.OldParam.Silver,param.Silver,0,1f,NumberText.NumberMode.Single);
        }
    }
	
    public void SetGold(PlayerStatsParam param,bool isInit) {
        if(param.OldParam==null){
            playerGold.Text =param.Gold.ToString();
        }
        else {
            playerGold.GetComponent<NumberText>().SetNumber(param.OldParam.Gold,param.Gold,0,1f,NumberText.NumberMode.Single);
        }
    }

    /// <summary>
    /// The first-load text shows absolute exp over the threshold for the next level. Updates show
    /// progress within the current level, measured from GetExpForLevel(Level).
    /// </summary>
    public void SetExp(PlayerStatsParam param) {
        if(param.OldParam==null){
            playerExp.Text =param.Exp.ToString()+"\\"+Res.GetGamePlayResourceManager().GetExpForLevel(param.Level+1).ToString();
        }
        else {
            // A negative old offset means the old exp was below this level's threshold, so
            // counting starts from 0. With thresholds 100 and 250, old 90 and new 130 give 0 to 30
            // of 150.
            if (param.OldParam.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level) < 0) {
                playerExp.GetComponent<NumberText>().SetNumber(0, param.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1) - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), 1f, NumberText.NumberMode.Double);
            } else {
                playerExp.GetComponent<NumberText>().SetNumber(param.OldParam.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), param.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1) - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), 1f, NumberText.NumberMode.Double);
            }
            // Casting both sides to float avoids integer division. In the example above the bar
            // becomes 30/150 = 0.2, and it is set only when OldParam exists.
            expProgressBar.Value = (float)(param.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level)) / (float)(Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1) - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level));
        }
    }

    public void SetLevel(PlayerStatsParam param){
        playerLevel.Text = param.Level.ToString();
    }

    /// <summary>
    /// Add-gold and add-silver buttons. Both are gated on manual completion.
    /// </summary>
    [System.Serializable]
    public class AddButtons{
        public UIButton addGold;
        public UIButton addSilver;

        public void Init(){
            addSilver.SetValueChangedDelegate(OnAddSilver);
            addGold.SetValueChangedDelegate(OnAddGold);
        }

        void OnAddGold(IUIObject btn) 
        {
            if (!Game.GetManualManager().IsManualCompleted()) {
                return;
            }
            ShowBank(true);
        }

        void OnAddSilver(IUIObject btn) 
        {
            if (!Game.GetManualManager().IsManualCompleted()) {
                return;
            }
            ShowBank(false);
        }

        /// <summary>
        /// Opens the bank unless a window named BANK_PANEL already exists.
        /// </summary>
        void ShowBank(bool isGold) {
            if (!Game.GetWindowState().ExistWindow("BANK_PANEL")) {   
                if (isGold) {
                    Bank.ShowBank();
                } else {
                    Bank.ShowBank();
                }
            }
        }
    }
}
