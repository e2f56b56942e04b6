/*
 * A persistent controller that survives scene loads. It runs a delayed startup (resources, game
 * state, prefab preloading, first-start and tutorial flows, then a scene load) and then reacts to
 * scene loads, collection-element additions and level-ups. Many flows are coroutines that poll
 * until the current location is hallway or Start, or until Game.GetWindowState() reports no open
 * windows, so panels wait their turn instead of stacking. The static started flag keeps only the
 * first instance, while gameInitialized and handleTutorialCompleted decide when a scene load
 * saves. Public Execute helpers let other code schedule actions by delay, frame count, open
 * windows or scene loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Veltafen.Quests;
using Veltafen.DataResources;

[RequireComponent(typeof(PlayerCollectionElementAddedHandler))]
[AddComponentMenu("Game/Game Controller")]
public class GameController : Singleton<GameController> {

    /// <summary>
    /// Becomes true only at the end of Create, which runs 1.5 seconds after Awake.
    /// </summary>
    public bool GameInitialized { get { return gameInitialized;} }

    private static bool updateGameFlag = false;
    /// <summary>
    /// Lets OnLevelWasLoaded skip saving on the first scene load after initialisation.
    /// </summary>
    private bool firstTime = true;
    /// <summary>
    /// Set only when CorHandleTutorial finishes; until then scene loads never save.
    /// </summary>
    private bool handleTutorialCompleted = false;
    private bool gameInitialized = false;
    /// <summary>
    /// Accumulates seconds in Update and wraps at 10.
    /// </summary>
    private float statisticTimer = 0f; 
    
    /// <summary>
    /// Static so it outlives scene loads and marks that an instance has already claimed the
    /// controller role.
    /// </summary>
    private static bool started = false;

    private void Awake() {
        // The first instance keeps itself across scenes and starts the delayed setup, and any
        // later instance destroys itself.
        if(!started) {
            Debug.Log(System.DateTime.Now.ToString());

            started = true;

            DontDestroyOnLoad(gameObject);
            StartCoroutine(cor_Create());

        } else {
            Destroy(gameObject);
        }

    }
    
    private void OnDestroy(){
        Debug.Log("Destroy GameController");
    }

    IEnumerator cor_Create(){
        yield return new WaitForSeconds(1.5f);
        Create();
    }

    private void Create() {

        // Only PlayerCollectionElementAddedHandler is guaranteed by RequireComponent, so
        // PlayerStatsChangedHandler must already be on the object or GetComponent returns null
        // here.
        GetComponent<PlayerCollectionElementAddedHandler>().RegisterAction(OnPlayerCollectionElementAdded);
        GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);

        DontDestroyOnLoad(gameObject);

        // Resources load first because Res.GetLocationManager is queried at the end of this method
        // and by the coroutines started here.
        Res.LoadResources();

        Game.InitGame();

        LoadHeavyPrefabs();

        // Both coroutines start now, but each waits until the current location is hallway or
        // Start.
        if(SaveManager.FirstStart) {            
            StartCoroutine(CorHandleFirstStart());
        }

        StartCoroutine(CorHandleTutorial());

        // Set before the scene load below, so that load's OnLevelWasLoaded is handled; it only
        // clears firstTime and does not save.
        gameInitialized = true;

        Game.GummingGameVersions();

        LoadLevel(Res.GetLocationManager().GetLocation(15).GetScene());
    }
    
    /// <summary>
    /// Reinitialises game state and reruns the tutorial check; handleTutorialCompleted is not
    /// reset, so scene loads keep saving.
    /// </summary>
    public void Reload() {   
        Game.ReloadGame();
        StartCoroutine(CorHandleTutorial());
    }

    /// <summary>
    /// Fetches each heavy prefab once through PrefabsHolder at startup, logging after each; return
    /// values are discarded.
    /// </summary>
    private void LoadHeavyPrefabs() {        
        PrefabsHolder.GetCollectionPanelPrefab();
        print("GAME CONTROLLER : Collections Panel Loaded");

        PrefabsHolder.GetStorePrefab();
        print("GAME CONTROLLER : Store Prefab Loaded");

        PrefabsHolder.GetInventoryPrefab();
        print("GAME CONTROLLER : Inventory Prefab Loaded");

        PrefabsHolder.GetStoryCollectionPanelPrefab();
        print("GAME CONTROLLER : Story Collections Panel Prefab Loaded");

        PrefabsHolder.GetFamehallPrefab();
        print("GAME CONTROLLER : Famehall Prefab Laoded");

        PrefabsHolder.GetJournalPanelPrefab();
        print("GAME CONTROLLER : Journal Prefab Loaded");

        PrefabsHolder.GetAchievmentPrefab();
        print("GAME CONTROLLER : Achievments Prefab Loaded");

        PrefabsHolder.GetEnterRoomPanelPrefab();
        print("GAME CONTROLLER : Enter Room Prefab Loaded");

        PrefabsHolder.GetExitRoomPanelPrefab();
        print("GAME CONTROLLER : Exit Room Prefab Loaded");
    }

    IEnumerator Wait(int t) {
        yield return new WaitForSeconds(t);
        LoadLevel(Res.GetLocationManager().GetLocation(15).GetScene());
    }

    /// <summary>
    /// Polls every 0.1 seconds until the location is hallway or Start, then asks for a name
    /// defaulting to "Player"; the result goes to createComplete.
    /// </summary>
    private IEnumerator CorHandleFirstStart() {
        while(Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.hallway && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.Start)
            yield return new WaitForSeconds(0.1f);

        InputNameDialog.Create(new InputData(null, "Player"), createComplete, true);
    }

    public void createComplete(object completeData) {
        // completeData must be a CompleteData; otherwise the as cast gives null and reading name
        // throws.
        string name = (completeData as CompleteData).name;
        SaveManager.renameProfile(SaveManager.CurrentProfile.ID, name);
        Game.GetPlayerStats().SetName(name);
        Game.Save();
    }

    private IEnumerator CorHandleTutorial() {
        while(Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.hallway && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.Start)
            yield return new WaitForSeconds(0.1f);

        SendRegistrationEvent();

        // A legacy TUTORIAL key triggers the manual manager's patch before the completion flag is
        // read.
        if(SaveManager.HasKey("TUTORIAL")) {
            Game.GetManualManager().PatchForOldTutorial();
        }

        // Forcing the tutorial clears the saved flag, so it restarts even if it was completed.
        if(Settings.IsForceTutorial()) {
            SaveManager.SetInt("MANUAL_COMPLETED", 0);
        }

        int manualCompleted = SaveManager.GetInt("MANUAL_COMPLETED", 0);

        // 0 (also the default when the key is absent) means not completed, so the tutorial
        // restarts at ms_100, or at ms_202 once the first search is done.
        if(manualCompleted == 0) {
            Game.GetManualManager().SetManualCompleted(false);
            Game.GetManualManager().SetStage2Completed(false);
            
            if(!Game.GetManualManager().IsFirstSearchCompleted()) {
                Game.GetManualManager().SetCurrentStep("ms_100");
            } else {
                Game.GetManualManager().SetCurrentStep("ms_202");
            }
            
            Game.GetManualManager().StartCurrentStep(null);
        }

        // Set even when nothing was started because the tutorial was already completed.
        handleTutorialCompleted = true;
    }

    /// <summary>
    /// Persists the flag read by CorHandleTutorial, so later launches do not start the tutorial.
    /// </summary>
    public void SetManualCompleted() {
        SaveManager.SetInt("MANUAL_COMPLETED", 1);
    }

    public bool IsTutorialHandled() {
        return handleTutorialCompleted;
    }


    private void SendRegistrationEvent() {        
        // The saved flag is set before sending, so the event goes out at most once per save data.
        int reg_event_sended = SaveManager.GetInt("REGISTRATION_EVENT_SENDED", 0);
        
        if(reg_event_sended == 0) {
            SaveManager.SetInt("REGISTRATION_EVENT_SENDED", 1);
            Singleton<XCODE>.GetSingleton(false).SendRegistrationEvent();
        }
    }

    /// <summary>
    /// Ignored before Create finishes. The first load afterwards only clears firstTime, and later
    /// loads save once tutorial handling is done and Game reports it is initialised.
    /// </summary>
    private void OnLevelWasLoaded(int level) {

        if(!gameInitialized) {
            return;
        }

        if(firstTime) {
            firstTime = false;
        } else {
            if(handleTutorialCompleted) {
                if(Game.Initialized()) {
                    Game.Save();
                }
            }
        }

        if(Singleton<SceneManager>.GetSingleton(false) != null) {
            
            // Entering a Start location refreshes which locations are locked.
            if(GameInitialized && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.Start) {
                Game.GetPlayerLocationsManager().UpdateLockedLocations();
            }
        }

        if(Game.GetManualManager() != null) {
            Game.GetManualManager().OnLevelWasLoaded(level);
        }
    }

    public void UpdateGame() {
        StartCoroutine(CorUpdateGame());
    }

    /// <summary>
    /// Keeps the remainder when wrapping: 10.02 accumulated seconds become 0.02.
    /// </summary>
    private void Update() {
        statisticTimer += Time.deltaTime;

        if(statisticTimer >= 10) {           
            statisticTimer -= 10;
        }
    }

    IEnumerator CorUpdateGame() {
        // Quest updates run 0.3 seconds after UpdateGame, completing four quest types in order
        // before starting not-started quests.
        yield return new WaitForSeconds(0.3f);
        
        Game.GummingGameVersions();
        Game.GetQuestManager().CompleteQuests(QuestType.story);
        Game.GetQuestManager().CompleteQuests(QuestType.side_explore_room);
        Game.GetQuestManager().CompleteQuests(QuestType.side_find_collection_element);
        Game.GetQuestManager().CompleteQuests(QuestType.find_object);
        Game.GetQuestManager().RunNotStartedQuests();
    }

    /// <summary>
    /// The added-element panel shows on every addition; the full-collection check runs only after
    /// quest MQ0006 is completed.
    /// </summary>
    private void OnPlayerCollectionElementAdded(string elementId, int count) {
        AddCollectionElementPanel.Create(elementId);

        if(Game.GetQuestManager().IsCompleted("MQ0006")) {
            StartCoroutine(CorFullCollectionProcess(elementId));
        }
    }

    /// <summary>
    /// On a level change, max health rises, health gains the absolute gap to
    /// GamePlay.GetMaxHealth() (max 120 and health 80 add 40), level gold is granted and the game
    /// saves. StatsManager is told if it exists, and the level-up panel is queued.
    /// </summary>
    private void OnPlayerStatsChanged(Veltafen.PlayerAPI.PlayerStatsParam param) {
        if(param.StatsType == Veltafen.PlayerAPI.StatsType.level) {
            Game.GetPlayerStats().AddMaxHeathAddition(Settings.HealthAdditionForLevel);
            Game.GetPlayerStats().AddHealth(Math.Abs(GamePlay.GetMaxHealth() - Game.GetPlayerStats().GetHealth()));
            Game.GetPlayerStats().AddGold(Settings.GoldForLevel, true);

            Game.Save();

            if(Singleton<StatsManager>.GetSingleton(false)) {
                Singleton<StatsManager>.GetSingleton(false).SendNewLevel();
            }

            StartCoroutine(CorShowLevelUpPanel());
        }
    }

    IEnumerator CorShowLevelUpPanel() {
        // Checks once per second until no window is open.
        while(Game.GetWindowState().ExistWindows()) {
            yield return new WaitForSeconds(1f);
        }

        LevelUpPanel.Create();
    }

    /// <summary>
    /// Decides, after 1.5 seconds, whether to show the full-collection dialog for the collection
    /// that owns elementId.
    /// </summary>
    private IEnumerator CorFullCollectionProcess(string elementId) {
        yield return new WaitForSeconds(1.5f);
        bool isAllSearchElementQuestsCompleted = true;

        var cd = Res.GetCollectionDataManager().GetCollectionWhichOwnedElement(elementId);
        // Characters 4-5 of each element id pick a side quest, so "ab12CD" maps to "SQ10CD". An
        // existing quest that is not completed clears the flag, and a missing quest is ignored.
        foreach(var e in cd.GetCollectionElementDatas()) {
            if(Game.GetQuestManager().GetQuest("SQ10" + e.GetId().Substring(4, 2)) != null ? !Game.GetQuestManager().IsCompleted("SQ10" + e.GetId().Substring(4, 2)) : false) {
                isAllSearchElementQuestsCompleted = false;

            }
        }

        // Characters 2-5 of the collection id name its quest: "xy1234" gives "CCQ1234".
        Quest q = Game.GetQuestManager().GetQuest("CCQ" + cd.GetId().Substring(2, 4));

        // A not-started collection quest is started here if its start conditions hold, and the
        // dialog is suppressed this time either way.
        if(isAllSearchElementQuestsCompleted && q != null && q.GetState().GetStatus() == QuestStatus.not_started) {
            if(q.GetStartManager().AllConditionsIsValid()) {
                q.GetState().SetStatus(QuestStatus.running);
                MessageSender.SendQuestStartedMessage(q);
                q.GetStartActionsManager().ExecAll();
                
                Debug.Log(string.Format("QUEST STARTED: {0}  {1}  {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
            }
            isAllSearchElementQuestsCompleted = false;
        }

        // An existing collection quest that is not completed also suppresses the dialog; a missing
        // one does not.
        if(q != null && q.GetState().GetStatus() != QuestStatus.completed) {
            isAllSearchElementQuestsCompleted = false;
        }

        Debug.Log(isAllSearchElementQuestsCompleted);

        // Once no windows remain, the dialog shows only if this element's count minus one is zero:
        // a count of 1 gives 0 and shows it, and a count of 2 does not.
        if(Game.GetPlayerCollectionManager().HasAllElementsForCollection(cd.GetId()) && isAllSearchElementQuestsCompleted) {
            do {
                yield return new WaitForSeconds(0.5f);
            }
            while(Game.GetWindowState().ExistWindows());
            if(!Game.GetWindowState().ExistWindows()) {
                int currentElementCount = Game.GetPlayerCollectionManager().GetCollectionElementsCount(elementId);
                currentElementCount--;

                if(currentElementCount == 0) {
                    FullCollectionDialog.Create(cd);
                }
            }
        }
    }

    public void HandleChargedCollections(List<string> chargedCollections) {
        StartCoroutine(CorHandleChargedCollections(chargedCollections));
    }

    /// <summary>
    /// Shows one reward panel per collection id in list order. Each panel waits until no window is
    /// open, then one more frame passes before the next check.
    /// </summary>
    private IEnumerator CorHandleChargedCollections(List<string> chargedCollections) {
        for(int i = 0; i < chargedCollections.Count; i++) {
            while(Game.GetWindowState().ExistWindows()) {
                yield return new WaitForEndOfFrame();
            }

            ChargedCollectionRewardPanel.Create(chargedCollections[i]);
            yield return new WaitForEndOfFrame();
        }
    }

	public void LoadLevel(string lvl) {
		ObjectUtils.LoadLevel (lvl);
	}

    /// <summary>
    /// Runs the action after delay seconds on this persistent object; a null action is skipped.
    /// </summary>
    public void Execute(System.Action action, float delay) {
        StartCoroutine(CorExecute(action, delay));
    }

    IEnumerator CorExecute(System.Action action, float delay) {
        yield return new WaitForSeconds(delay);
        if(action != null) {
            action();
        }
    }
    
    /// <summary>
    /// With numFrames zero or less, the action runs at once inside StartCoroutine without waiting.
    /// </summary>
    private IEnumerator CorExecuteAfterFrames(System.Action action, int numFrames){
        
        for(int i = 0; i < numFrames; i++){
            yield return new WaitForEndOfFrame();
        }
        
        if(action != null) {
            action();
        }
        
    }

    public void ExecuteAfterFrames(System.Action action, int numFrames){
        StartCoroutine(CorExecuteAfterFrames(action, numFrames));
    }

    public void ExecuteWhenNoWindow(System.Action<object> action, float delay) {
        StartCoroutine(CorExecureWhenNoWindows(action, delay));
    }

    /// <summary>
    /// After the delay it waits at least one frame and then until no window exists; the action
    /// receives null.
    /// </summary>
    IEnumerator CorExecureWhenNoWindows(System.Action<object> action, float delay) {
        yield return new WaitForSeconds(delay);

        do {
            yield return new WaitForEndOfFrame();
        }
        while(Game.GetWindowState().ExistWindows());


        if(action != null) {
            action(null);
        }
    }
    public void ExecuteAfterLoadingScene(System.Action action, float delay) {
        StartCoroutine(CorExecureAfterLoadingScene(action, delay));
    }
    /// <summary>
    /// Same pattern, but it waits until no LoadLevelPanel object is found.
    /// </summary>
    IEnumerator CorExecureAfterLoadingScene(System.Action action, float delay) {
        yield return new WaitForSeconds(delay);

        do {
            yield return new WaitForEndOfFrame();
        }
        while(SceneUtils.FindObjectsOfType<LoadLevelPanel>().Length != 0);


        if(action != null) {
            action();
        }
    }
    
    public void SetTexture(SpriteBase icon, Texture2D tex) {
        StartCoroutine(CorSetTexture(icon, tex));
    }
    
    /// <summary>
    /// Swaps the texture with a shrink-and-grow effect. Scale resets to one, and old
    /// Minimize/Maximize clips are removed so the names can be reused. x and y ease from 1 to 0.1
    /// over 0.3 seconds with z held at 1, the texture changes at the smallest size, and x and y
    /// then ease back to 1.
    /// </summary>
    IEnumerator CorSetTexture(SpriteBase icon, Texture2D tex) {
        if (icon.animation) {
            icon.animation.Stop();
        }
        
        icon.transform.localScale = Vector3.one;
        
        // Adds an Animation component when missing, since the clip calls below need one.
        if (!icon.animation) {
            icon.gameObject.AddComponent<Animation>();
        }
        
        AnimationClip oldClip = icon.animation.GetClip("Minimize");
            
        if (oldClip) {
            icon.animation.RemoveClip(oldClip);
        }
        
        oldClip = icon.animation.GetClip("Maximize");
        
        if (oldClip) {
            icon.animation.RemoveClip(oldClip);
        }
        
        AnimationCurve sxCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 0.1f);
        AnimationCurve syCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 0.1f);
        AnimationCurve szCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 1);
        
        AnimationClip clip = new AnimationClip();
        clip.SetCurves(typeof(Transform), new string[] {"localScale.x", "localScale.y", "localScale.z"}, new AnimationCurve[] {sxCurve, syCurve, szCurve});
        icon.animation.AddClip(clip, "Minimize");
        icon.animation.Play("Minimize");
        yield return new WaitForSeconds(0.3f);
        icon.SetTex(tex);
        
        sxCurve = AnimationCurve.EaseInOut(0, 0.1f, 0.3f, 1);
        syCurve = AnimationCurve.EaseInOut(0, 0.1f, 0.3f, 1);
        szCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 1);
        
        clip = new AnimationClip();
        clip.SetCurves(typeof(Transform), new string[] {"localScale.x", "localScale.y", "localScale.z"}, new AnimationCurve[] {sxCurve, syCurve, szCurve});
        icon.animation.AddClip(clip, "Maximize");
        icon.animation.Play("Maximize");
    }
    
}
