/*
 * Runs one search round. Start picks a scenario from the tutorial step and the scene id. The
 * regular path activates a random SearchGroup and takes a random subset of it sized by rank. It
 * then wraps that data in a SearchProcessor, activates as many items as SearchableList has slots,
 * and starts a timer shortened by enemies. Each Take moves an item to found and activates the next
 * one. When everything is found, or the timer runs out, EndSearch stores the results in game state
 * and loads the previous level. Update also lights tool buttons every 10 seconds without windows.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Search/Search Manager")]
[RequireComponent(typeof(SearchTimerCompletedHandler))]
[RequireComponent(typeof(SearchableActivateHandler))]
public class SearchManager : Singleton<SearchManager> {

    public SearchGroup[] searchGroups;
    SearchGroup selectedGroup;

    SearchProcessor searchProcessor;

    float toolLightTimer = 0f;

    public void ResetToolLightTimer()
    {
        toolLightTimer = 0f;
    }

    void Update()
    {
        if (!Game.GetWindowState().ExistWindows())
        {
            toolLightTimer += Time.deltaTime;
            // The timer is reset to zero rather than reduced, so any time beyond 10 seconds in
            // that frame is dropped.
            if (toolLightTimer >= 10f)
            {
                toolLightTimer = 0f;

                if (MagnifierToolButton.GetSingleton())
                    MagnifierToolButton.GetSingleton().CreateToolLight();

                int totalToolsCount = Game.GetInventoryManager().GetTotalToolsCount();
                // The dynamite button is lit only when the player holds no tools at all.
                if (totalToolsCount == 0 && DynamiteToolButton.GetSingleton())
                    DynamiteToolButton.GetSingleton().CreateToolLight();
            }
        }
    }

    /// <summary>
    /// Tracks search items through three lists: pending, active and found. Entries only move
    /// forward, and the total is fixed when the processor is constructed.
    /// </summary>
    public class SearchProcessor {

        List<ISearchableInitData> dataToSearch;
        List<ISearchableInitData> dataActive;
        List<ISearchableInitData> dataFounded;

        int numberElements;

        public SearchProcessor(List<ISearchableInitData> searchableDataList) {
            // The caller's list is stored by reference and is emptied as items are activated.
            dataToSearch = searchableDataList;
            dataFounded = new List<ISearchableInitData>();
            dataActive = new List<ISearchableInitData>();
            numberElements = dataToSearch.Count;
            Debug.Log("numberElements =" + numberElements);
            foreach (var d in searchableDataList)
            {
                Debug.Log(d.GetId());
            }
        }

        public void ActivateNext() {

            // Items activate in list order. The call does nothing once nothing is pending.
            if (dataToSearch.Count > 0) {
                ISearchableInitData searchableData = dataToSearch[0];
                dataToSearch.RemoveAt(0);
                dataActive.Add(searchableData);

                Debug.Log("activated data " + searchableData.GetId());
                MessageSender.SendSearchableActivateMessage(searchableData.GetId());
            }

        }
		
		/**
		 * The method activates objects with tutorialObjectId.
		 * @param tutorialObjectId
		 */
		public void ActivateTutorialObject(int tutorialObjectId) {
			// Moves every pending entry whose id matches a tutorial object with this tutorial id
			// into the active list. Matches are collected first, because removing from
			// dataToSearch while enumerating it would throw. Entries that are already active or
			// found are left alone.
			TutorialSearchObject[] searchObjs = SceneUtils.FindObjectsOfType<TutorialSearchObject>();
			foreach (TutorialSearchObject searchObj in searchObjs) {
				if(searchObj.GetObjectId() == tutorialObjectId) {
					string id = searchObj.GetComponent<SearchableObject>().GetId();
					List<ISearchableInitData> dataForTutorial = new List<ISearchableInitData>();
					foreach (ISearchableInitData data in dataToSearch) {
						if(data.GetId() == id) {
							dataForTutorial.Add(data);
						}
					}
					foreach (ISearchableInitData data in dataForTutorial) {
						dataToSearch.Remove(data);
						dataActive.Add(data);
						
						MessageSender.SendSearchableActivateMessage(data.GetId());
					}
				}
			}
		}

        public void Take(string elementId) {
            int index = -1;
            for (int i = 0; i < dataActive.Count; i++) {
                if (dataActive[i].GetId() == elementId) {
                    index = i;
                    break;
                }
            }

            // An id that is not currently active, whether unknown, still pending or already found,
            // is ignored and sends no message.
            if (index >= 0) {
                ISearchableInitData data = dataActive[index];
                dataActive.RemoveAt(index);
                dataFounded.Add(data);

                MessageSender.SendSearchableTakeMessage(data.GetId());
            }
        }

        public bool AllFounded() {
            // Example: with 6 items, this becomes true only once all 6 have been taken and none
            // remain pending or active.
            return dataToSearch.Count == 0 && dataActive.Count == 0 && dataFounded.Count == numberElements;
        }

        public int NumberFounded() {
            return dataFounded.Count;
        }

        public int NumberTotal() {
            return numberElements;
        }

        public ISearchableInitData GetFirstActiveData() {
            if (dataActive.Count > 0) {
                return dataActive[0];
            } else {
                return null;
            }
        }

        public List<ISearchableInitData> GetActiveDatas(int count) {
            var list = new List<ISearchableInitData>();
            if (dataActive != null)
                for (int i = 0; i < Math.Min(dataActive.Count, count); i++)
                    list.Add(dataActive[i]);
            return list;
        }
    }

    SearchGroup SelectGroup() {
        
        // searchGroups must not be empty, or the modulo divides by zero.
        int i = Utils.Random.Next() % searchGroups.Length;    // выбираем, какая группа будет задействована

        for (int j = 0; j < searchGroups.Length; j++) {
            if (j != i) {
                // Every other group is deactivated, so only the chosen group's objects remain in
                // the scene.
                searchGroups[j].gameObject.SetActiveRecursively(false);
            }
        }
        searchGroups[i].gameObject.SetActiveRecursively(true);

        return searchGroups[i];
    }

	/// <summary>
	/// Second tutorial search. It is set up like the regular path, but starts no timer and
	/// registers no timer handler, so it ends only when everything is found.
	/// </summary>
	void InitWhen_ms_2_6() {
		print("init second tutorial search");
		
		TutorialSearchGroup tutorialGroup;
		tutorialGroup = SceneUtils.FindObjectOfType<TutorialSearchGroup>();

		if(tutorialGroup) {
			tutorialGroup.gameObject.SetActiveRecursively(false);
		}
		selectedGroup = SelectGroup();

        
        ISearchableInitDataAdapter adapter = Res.GetSearchDataManager().GetAdapter();
        searchProcessor = new SearchProcessor(adapter.GetInitDataList(selectedGroup.GetSearchableObjects(
            Game.GetPlayerLocationsManager().GetLocationRank(SceneManager.GetSingleton().GetSceneId()))));
        GetComponent<SearchableActivateHandler>().RegisterAction(OnNextActivate);
        SearchableList.GetSingleton().Init();

        // activate all elements configured in SearchableList
        for (int i = 0; i < Math.Min(SearchableList.GetSingleton().slots.Length, searchProcessor.NumberTotal()); i++) {
            // Example: 4 slots and 6 items activate 4 and leave 2 pending. With 3 items, all 3
            // activate.
            searchProcessor.ActivateNext();
        }

        SearchTimer.GetSingleton().SetDefaultTimerText();
	}
	
	/// <summary>
	/// First tutorial search. It uses every object of the tutorial group rather than a random
	/// subset, and neither activates items nor starts a timer here.
	/// </summary>
	void InitWhen_ms_1_3() {
		selectedGroup = SceneUtils.FindObjectOfType<TutorialSearchGroup>().GetComponent<SearchGroup>();
		
	    ISearchableInitDataAdapter adapter = Res.GetSearchDataManager().GetAdapter();
	    searchProcessor = new SearchProcessor(adapter.GetInitDataList(selectedGroup.GetAllSearchableObjects()));
	    GetComponent<SearchableActivateHandler>().RegisterAction(OnNextActivate);
	    SearchableList.GetSingleton().Init();
		
	    SearchTimer.GetSingleton().SetDefaultTimerText();
		
		Game.GetManualManager().start_search_when_ms103();
	}

    void Start () {
		// Each tutorial setup runs only for its exact step and scene id. Any other combination
		// takes the regular path.
		if(Game.GetManualManager().GetCurrentStep() == "ms_206" && 
		   SceneManager.GetSingleton().GetSceneId() == 14) {
			InitWhen_ms_2_6();
			return;
		} else if(Game.GetManualManager().GetCurrentStep() == "ms_103" && 
			SceneManager.GetSingleton().GetSceneId() == 9) {
			InitWhen_ms_1_3();
			return;
		}
			
		TutorialSearchGroup tutorialGroup;
		tutorialGroup = SceneUtils.FindObjectOfType<TutorialSearchGroup>();

		if(tutorialGroup) {
			tutorialGroup.gameObject.SetActiveRecursively(false);
		}

        selectedGroup = SelectGroup();

        
        ISearchableInitDataAdapter adapter = Res.GetSearchDataManager().GetAdapter();
        searchProcessor = new SearchProcessor(adapter.GetInitDataList(selectedGroup.GetSearchableObjects(
            Game.GetPlayerLocationsManager().GetLocationRank(SceneManager.GetSingleton().GetSceneId()))));
        GetComponent<SearchableActivateHandler>().RegisterAction(OnNextActivate);
        // Only the regular path reacts to the timer running out.
        GetComponent<SearchTimerCompletedHandler>().RegisterAction(OnTimerCompleted);
        SearchableList.GetSingleton().Init();

        // activate all elements configured in SearchableList
        for (int i = 0; i < Math.Min(SearchableList.GetSingleton().slots.Length, searchProcessor.NumberTotal()); i++) {
            searchProcessor.ActivateNext();
        }

        // search timer init
        int timerMaxValue = Res.GetGamePlayResourceManager().GetBaseSearchTime();
        SearchTimer.GetSingleton().StartTimer(GetSearchTimeModifiedByEnemy(timerMaxValue));

        // night spot
        if (Game.GetManualManager().IsQuestsGenerationAllowed()) {
            int mode = Game.GetPlayerLocationsManager().GetLocationMode(SceneManager.GetSingleton().GetSceneId());
            Debug.Log("try set mode: " + mode);
            // The night spot is created only for location mode 1, and only when quest generation
            // is allowed.
            if (mode == 1) {
                NightSpot.Create();
            }
        }
    }

	const string enemyWhichAffectsOnSearchTimeId = "E0001";
	
	/// <summary>
	/// Each enemy of this id on the location cuts the time by the enemy's tag as a percent.
	/// Example: base 120, 2 enemies, tag 10 gives sum 20, which is 20% or 24 seconds, so the result
	/// is 96. The cast truncates, and a sum of 100 or more gives zero or less.
	/// </summary>
	int GetSearchTimeModifiedByEnemy(int baseTime) {
		EnemyData enemyData = Res.GetNpcResourceManager().GetEnemy(enemyWhichAffectsOnSearchTimeId);
		int counter = EnemyManager.GetSingleton().GetEnemyCountWhichAffectOnLocation(enemyWhichAffectsOnSearchTimeId, 
			SceneManager.GetSingleton().GetSceneId());

		int sum = counter * enemyData.GetTag();
		float percent = ((float)sum)/((float)100);
		float reducedTime = baseTime * percent;
		int timeModified = (int)(baseTime - reducedTime);
		return timeModified;
	}
	
    void OnTimerCompleted(float duration) {
        EndSearch(SearchResultStatus.fail, 1f);
    }

    void OnNextActivate(string elementId) {
        selectedGroup.ActivateSearchableObject(elementId);        
    }

    public void Take(string elementId) {
        searchProcessor.Take(elementId);
        if (!searchProcessor.AllFounded()) {
			// During ms_104 and ms_106 the next item is not activated automatically; the manual
			// manager is notified instead.
			if (Game.GetManualManager().GetCurrentStep() == "ms_104") {
				Game.GetManualManager().player_take_search_object_when_ms_104();
			} else if (Game.GetManualManager().GetCurrentStep() == "ms_106") {
				Game.GetManualManager().player_take_search_object_when_ms_106();
			} else {
				searchProcessor.ActivateNext();
			}
        } else {
            print("you all found");
            EndSearch(SearchResultStatus.success, 1f);
        }
    }

    public void EndSearch(SearchResultStatus status, float delay = 1f) {
        // Results are stored only when game state exists, but the level is loaded either way.
        if (Game.GetGameState() != null) {
            Game.GetGameState().SetLastSearchResultStatus(status);
            // The stored time is the elapsed timer value, which includes any penalty seconds.
            Game.GetGameState().SetSearchTime(SearchTimer.GetSingleton().GetValue());
            Game.GetGameState().SetSearchRewardFlag();
            Game.GetGameState().SetSearchLocation(SceneManager.GetSingleton().GetSceneId());
            List<CollectionElementData> colEl = Game.GetCollectionResourceManager().
            GetCollectionElementDatasForLocationAvailableOnRank(
                SceneManager.GetSingleton().GetSceneId(), 
                Game.GetPlayerLocationsManager().GetLocationRank(SceneManager.GetSingleton().GetSceneId()));
            Game.GetGameState().SetGeneratedCollectionsElements(colEl);
            
            Game.GetGameState().SetTotalSearchObjects(searchProcessor.NumberTotal());
            Game.GetGameState().SetFoundedSearchObjects(searchProcessor.NumberFounded());
        }
        StartCoroutine(CorLoadPlan(delay));
    }
    
    IEnumerator CorLoadPlan(float delay) {
		yield return new WaitForSeconds(delay);

		// All windows are cleared before leaving, so that no window state carries over to the
		// loaded level.
		Game.GetWindowState().RemoveAllWindows();
		
		ObjectUtils.LoadPrevLevel();
    }

    // for dynamite
    public SearchableObject GetFirstActiveObject() {
        // Maps the oldest active entry to its scene object by scanning every SearchableObject. It
        // returns null when nothing is active or no object with that id is found.
        ISearchableInitData data = searchProcessor.GetFirstActiveData();
        if (data == null) {
            return null;
        } else {
            SearchableObject[] arr = SceneUtils.FindObjectsOfType<SearchableObject>();

            foreach (var so in arr) {
                if (so.GetId() == data.GetId()) {
                    return so;
                }
            }

            return null;
        }   
    }

    public List<SearchableObject> GetActiveSearchableObjects(int count) {
        var dataList = searchProcessor.GetActiveDatas(count);

        SearchableObject[] arr = SceneUtils.FindObjectsOfType<SearchableObject>();
        List<SearchableObject> list = new List<SearchableObject>();
        // The result follows the order of the active entries. Several scene objects that share an
        // id are all added, so the list can be longer than count.
        foreach (var dat in dataList)
        {
            foreach (var so in arr)
            {
                if (so.GetId() == dat.GetId())
                {
                    list.Add(so);
                }
            }
        }

        return list;
    }
	
	public SearchProcessor GetProcessor () {
		return searchProcessor;
	}
}
