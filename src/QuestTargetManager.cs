/*
 * Points the player at where a running quest can progress, choosing one helper per quest type in
 * ShowTarget. The helpers open a search-room enter panel, a shop or inventory tab, a collection
 * panel, or arrows over HUD and scene objects. Most of them first check
 * Game.GetWindowState().ExistWindows() and do nothing while another window is open. Awake keeps
 * the first instance alive across scene loads and destroys any later copy, using a static flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.Quests;
using Veltafen.DataResources;

public class QuestTargetManager : Singleton<QuestTargetManager>
{

    /// <summary>
    /// Static, so the flag is shared by every instance and stays set for the process; only the
    /// first Awake claims it.
    /// </summary>
    static bool started = false;
    void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // Later copies remove themselves, so the persistent first instance is the only one
            // left.
            Destroy(this.gameObject);
            return;
        }
    }

    /// <summary>
    /// Returns true for exactly these six types; the list is separate from ShowTarget's cases,
    /// since story and manual have cases there but are not listed here, and side_kill_enemy is
    /// listed here but has no case there.
    /// </summary>
    public bool IsValidQuestType(QuestType qType)
    {
        return (qType == QuestType.side_explore_room ||
            qType == QuestType.side_find_collection_element ||
            qType == QuestType.side_kill_enemy ||
            qType == QuestType.tutorial ||
            qType == QuestType.charge_collection ||
            qType == QuestType.charge_story_collection);
    }

    public void ShowTarget(Quest quest)
    {
        // A type with no case, such as side_kill_enemy, falls through and shows nothing.
        switch (quest.GetData().GetQuestType())
        {

            case QuestType.side_explore_room:
                ShowExploreRoomQuest(quest);
                break;

            case QuestType.side_find_collection_element:
                ShowFindCollectionElementQuest(quest);
                break;

            case QuestType.story:
                ShowStoryQuest(quest);
                break;

            case QuestType.tutorial:
                ShowTutorialQuest(quest);
                break;

            case QuestType.charge_collection:
                ShowChargeCollectionQuest(quest);
                break;
            case QuestType.manual:
                ShowManualQuestTarget(quest);
                break;
            case QuestType.charge_story_collection:
                ShowChargeStoryCollectionQuestTarget(quest);
                break;
        }
    }

    /// <summary>
    /// Reads the collection id from the quest's story-collection-charged condition and opens that
    /// story collection's panel, unless a window is already open.
    /// </summary>
    void ShowChargeStoryCollectionQuestTarget(Quest quest)
    {
        var cond = quest.GetCompleteManager().GetConditionOfType(ConditionType.story_collection_is_charged) as StoryCollectionIsChargedCondition;
        if(cond == null)
        {
            Debug.LogError("condtion of type ConditionType.story_collection_is_charged not founded");
            return;
        }
        if(!Game.GetWindowState().ExistWindows())
        {
            StoryCollectionPanel.Create(cond.GetCollectionId());
        }
    }
    
    
    /// <summary>
    /// Each manual quest id is tested by its own if, so at most one block runs for a given quest,
    /// and an unknown id shows nothing.
    /// </summary>
    public void ShowManualQuestTarget(Quest quest)
    {
        if (quest.GetId() == "MQ0002")
        {
            // Stage routing for MQ0002: stage 0 shows an arrow, stages below 20 open the shop's
            // bonus tab with a bonus arrow, and 20 or more open the inventory's bonus tab; for
            // example, stage 15 opens the shop.
            if (quest.GetStage() == 0)
            {
                Game.GetManualManager().show_MQ0002_arrow(null);
            }
            else
            {
                if (quest.GetStage() < 20)
                {
                    Shop.Create(OpenedTabType.Bonuses, Game.GetManualManager().create_attention_potion_store_bonus_arrow);
                }

                if (quest.GetStage() >= 20)
                {
                    Inventory.Create(OpenedTabType.Bonuses, Game.GetManualManager().create_attention_potion_inventory_bonus_arrow);
                }
            }
        }
        if (quest.GetId() == "MQ0003")
        {
            SearchRoomMarker.ShowEnterPanelForLocation(9);
        }
        if (quest.GetId() == "MQ0004")
        {
            // On the map, the arrow goes on the first enemy icon whose data id is "E0001"; in a
            // hallway it goes on the scene's enemy object.
            if (SceneUtils.IsMap())
            {
                var enemies = SceneUtils.FindObjectsOfType<EnemyPlanIcon>();
                foreach (var en in enemies)
                {
                    if (en.GetData().GetId() == "E0001")
                    {
                        en.CreateArrow();
                        break;
                    }
                
                }
            }
            else if (SceneUtils.IsHallway())
            {
                // When the current scene is not scene 1, the level for scene 1 is loaded, and the
                // arrow is made in a callback because the enemy object only exists after the load.
                if (Singleton<SceneManager>.GetSingleton(false).GetSceneId() != 1)
                {
                    var loc = Res.GetLocationManager().GetScene(1);
                    if (!string.IsNullOrEmpty(loc))
                    {
                        ObjectUtils.LoadLevel(loc);
                    }
                    Singleton<GameController>.GetSingleton(false).ExecuteAfterLoadingScene(() =>{
                        var e = SceneUtils.FindObjectOfType<EnemyGameObject>();
                        if (e != null)
                        {
                            e.CreateArrow();
                        }
                        },1f);
                }
                else
                {
                    var e = SceneUtils.FindObjectOfType<EnemyGameObject>();
                    if (e != null)
                    {
                        e.CreateArrow();
                    }
                }
            }
        }
        if (quest.GetId() == "MQ0005")
        {
            SearchRoomMarker.ShowEnterPanelForLocation(14);
        }

        if (quest.GetId() == "MQ0006")
        {
            // Stages below 10 get the HUD collection arrow; any later stage opens the collection
            // panel directly.
            if (quest.GetStage() < 10)//collection test
            {
                Game.GetManualManager().GetMQ0006Controller().CreateHudCollectionArrow();
            }
            else//set collections
            {
                CollectionPanel.Create();
            }
        }

        if (quest.GetId() == "MQ0007")
        {
            Game.GetManualManager().GetMQ0007Controller().ShowTargetArrow();
        }
        if (quest.GetId() == "MQ0008")
        {
            
            // Only stages 0, 10 and 20 are handled; any other stage of MQ0008 shows nothing.
            if (quest.GetStage() == 0)//food test
            {
                Game.GetManualManager().GetMQ0008Controller().ShowHudPanelArrow();
            }
            else if (quest.GetStage() == 10) //edit food
            {
                // The shop calls the controller's CreateArrowOnFood, so the arrow is placed once
                // the shop is built.
                Shop.Create(OpenedTabType.Foods, Game.GetManualManager().GetMQ0008Controller().CreateArrowOnFood);
            }
                else if (quest.GetStage() == 20) //use food, created in shop;
            {
                Inventory.Create(OpenedTabType.Foods);
            }
        }
    }

    void ShowExploreRoomQuest(Quest quest)
    {
        ShowQuestWithLastRoomIdCondition(quest);
    }

    /// <summary>
    /// Tries the room named by a last-search-room condition first; only when that opens nothing
    /// does it look up the objective's collection element and open the first search location, in
    /// GetLocationsOfType order, that the element has location info for.
    /// </summary>
    void ShowFindCollectionElementQuest(Quest quest)
    {
        if (!ShowQuestWithLastRoomIdCondition(quest))
        {
            string elementId = quest.GetData().GetObjective().GetData().GetElementId();
            CollectionElementData el = Res.GetCollectionDataManager().GetCollectionElementData(elementId);

            if (el != null)
            {
                List<Location> locs = Res.GetLocationManager().GetLocationsOfType(LocationType.search);
                foreach (var loc in locs)
                {
                    // The window check sits inside the loop, so while a window is open no location
                    // is opened at all.
                    if (el.ExistLocationInfo(loc.GetId()) && !Game.GetWindowState().ExistWindows())
                    {
                        SearchRoomMarker.ShowEnterPanelForLocation(loc.GetId());
                        break;
                    }
                }
            }

        }

    }

    /// <summary>
    /// Picks one opened search location at random, each with equal chance, in two passes: the first
    /// counts the opened locations, the second counts down to the chosen one.
    /// </summary>
    void ShowStoryQuest(Quest quest)
    {
        var opened = 0;
        List<Location> locs = Res.GetLocationManager().GetLocationsOfType(LocationType.search);
        foreach (var loc in locs)
        {
            if (Game.GetPlayerLocationsManager().IsOpened(loc.GetId()))
            {
                opened ++;
            }
        }

        // Integer Random.Range excludes its upper bound, so locNumber lies in 1..opened; with 3
        // opened locations it is 1, 2 or 3, and a value of 2 stops on the second opened location.
        // With none opened, Range(1, 1) returns 1 and the second pass finds nothing.
        var locNumber = UnityEngine.Random.Range(1, opened + 1);

        foreach (var loc in locs)
        {
            if (Game.GetPlayerLocationsManager().IsOpened(loc.GetId()))
            {
                locNumber--;
                // If a window is open when the count reaches 0, nothing is shown, because later
                // decrements go below 0 and never match.
                if (!Game.GetWindowState().ExistWindows() && locNumber == 0)
                {
                    SearchRoomMarker.ShowEnterPanelForLocation(loc.GetId());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the screen by the quest's data id; any id other than the three listed opens nothing.
    /// </summary>
    void ShowTutorialQuest(Quest quest)
    {
        if (!Game.GetWindowState().ExistWindows())
        {
            switch (quest.GetData().GetId())
            {
                case "QT0001":
                    Shop.Create(OpenedTabType.Bonuses);
                    break;
                case "QT0002":
                    Inventory.Create(OpenedTabType.Bonuses);
                    break;
                case "QT0003":
                    // Calls the HUD's wall-button handler with a null sender.
                    Singleton<HUDPanel>.GetSingleton(false).OnWallButton(null);
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Returns true only when an enter panel was opened, and false when the quest has no
    /// last-search-room condition, no search location has that room id, or a window is open.
    /// </summary>
    bool ShowQuestWithLastRoomIdCondition(Quest quest)
    {
        Condition condition = quest.GetCompleteManager().GetConditionOfType(ConditionType.last_search_room_id);
        if (condition != null)
        {
            // The direct cast expects the condition found for this type to be a
            // LastSearchRoomIdCondition.
            int roomId = ((LastSearchRoomIdCondition)condition).GetRoomId();
            List<Location> locs = Res.GetLocationManager().GetLocationsOfType(LocationType.search);
            foreach (var loc in locs)
            {
                if (loc.GetId() == roomId && !Game.GetWindowState().ExistWindows())
                {
                    SearchRoomMarker.ShowEnterPanelForLocation(loc.GetId());
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Opens the collection panel on all collections and, once its show transition ends, turns to
    /// the page holding the condition's collection.
    /// </summary>
    void ShowChargeCollectionQuest(Quest quest)
    {
        if (!Game.GetWindowState().ExistWindows())
        {
            LastChargedCollectionIsCondition cond =
                quest.GetCompleteManager().GetConditionOfType(ConditionType.last_charged_collection_is) as LastChargedCollectionIsCondition;
            if (cond != null)
            {
                CollectionData col = Res.GetCollectionDataManager().GetCollectionData(cond.GetCollectionId());
                if (col != null)
                {
                    // The panel is instantiated at a fixed position (0, 120, -33).
                    var panel = ObjectUtils.CreateGameObject(PrefabsHolder.GetCollectionPanelPrefab(), 0f, 120f, -33f);
                    panel.GetComponent<CollectionPanel>().Init(Res.GetCollectionDataManager().GetCollections());
                    panel.GetComponent<CollectionPanel>().Show(() =>
                    {
                        int page = 0;
                        List<CollectionData> collections = Res.GetCollectionDataManager().GetCollections();
                        for (int i = 0; i < collections.Count; i++)
                        {
                            if (col.GetId() == collections[i].GetId())
                            {
                                // Two collections per page: the collection at index 5 is on page 5
                                // / 2 = 2; when the id is not found, page stays 0.
                                page = i / 2;
                                break;
                            }
                        }
                        panel.GetComponent<CollectionPanel>().GoToPage(page);
                    });
                }
            }
        }
    }
}
