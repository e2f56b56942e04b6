/*
 * Holds the session's game state in plain fields: game mode, chapter, search progress, room ids,
 * reward flag and timing values. Only six of these fields go through SaveInfo. GetSaveable copies
 * them out under the "GAME_STATE" key and Load copies them back, while SetChapter and
 * SetPlayersUpdateTime save at once. SetGameMode broadcasts a state-changed message and, on an
 * actual change, a mode-changed message. A failed search result bumps the search counter and the
 * counters of running story quests.
 */
using UnityEngine;
using System;
using System.Text;
using Veltafen.DataResources;
using Veltafen.Quests;

public class GameState : ISaveableObject, ISaveable<GameState.SaveInfo>
{

    /// <summary>
    /// The persisted subset of GameState. playersUpdateTime is kept as text from DateTime.ToString
    /// and read back with DateTime.TryParse in Load.
    /// </summary>
    public class SaveInfo
    {
        public GameMode gameMode;
        public string playersUpdateTime;
        public SearchResultStatus lastSearchResultStatus;
        public int searchCounter;
        public int chapter;
        public int prevRoom;
    }

    /// <summary>
    /// Not touched by ResetState and not persisted.
    /// </summary>
    private bool inputLocked;

    private GameMode gameMode;

    private int currentChapter = 1;

    private int searchCounter = 0;
    private SearchResultStatus lastSearchResultStatus;

    /// <summary>
    /// -1 means no room yet; GetPrevRoomId turns any value of 0 or below into 15.
    /// </summary>
    private int prevRoomId = -1;
    private int lastSearchRoomId = -1;

    private string lastHelpedPatient = string.Empty;

    /// <summary>
    /// Same default that ResetState restores; it is used until a save or load supplies another
    /// time.
    /// </summary>
    private DateTime playersUpdateTime = new DateTime(1900, 1, 1, 1, 1, 1);

    private bool searchRewardFlag;

    /// <summary>
    /// Null until ResetState, the setter or ResetGeneratedCollectionsElements assigns it.
    /// </summary>
    private System.Collections.Generic.List<CollectionElementData> generatedCollectionsElements;
    private float searchTime;

    private int totalSerachObjects;
    private int foundedSearchObjects;

    private int searchLocation;

    private string lastChargedCollection;

    #region State Manipulation Code

    public bool IsInputLocked()
    {
        return inputLocked;
    }

    public void SetInputLocked(bool st)
    {
        inputLocked = st;
    }

    /// <summary>
    /// Restores defaults for every field except inputLocked and writes nothing to storage.
    /// searchLocation becomes 0 here, whereas ResetSearchLocation uses -1.
    /// </summary>
    public void ResetState()
    {
        gameMode = GameMode.normal;
        currentChapter = 1;
        searchCounter = 0;
        prevRoomId = -1;
        lastSearchRoomId = -1;
        playersUpdateTime = new DateTime(1900, 1, 1, 1, 1, 1);
        lastHelpedPatient = string.Empty;
        lastSearchResultStatus = SearchResultStatus.fail;
        searchRewardFlag = false;
        generatedCollectionsElements = new System.Collections.Generic.List<CollectionElementData>();
        searchTime = 0;
        totalSerachObjects = 0;
        foundedSearchObjects = 0;
        searchLocation = 0;
        lastChargedCollection = string.Empty;
    }
    public string GetDebugString()
    {
        StringBuilder builder = new StringBuilder();

        // Each value is right-aligned in a 20-character column, so every line holds two labelled
        // columns.
        builder.AppendFormat("Game mode           : {0,20}  Current chapter    : {1,20}", gameMode, currentChapter);
        builder.AppendLine();
        builder.AppendFormat("Search counter      : {0,20}  Prev room id       : {1,20}", searchCounter, prevRoomId);
        builder.AppendLine();
        builder.AppendFormat("Last search room id : {0,20}  Last search status : {1,20}", lastSearchRoomId, lastSearchResultStatus);
        builder.AppendLine();
        builder.AppendFormat("Search reward flag  : {0,20}  Search time        : {1,20}", searchRewardFlag, searchTime);
        builder.AppendLine();
        builder.AppendFormat("Total s. objs.      : {0,20}  Founded s. objs    : {1,20}", totalSerachObjects, foundedSearchObjects);
        builder.AppendLine();
        builder.AppendFormat("Search location     : {0,20}", searchLocation);

        return builder.ToString();
    }

    #endregion

    public void SetTotalSearchObjects(int n)
    {
        totalSerachObjects = n;
    }

    public void SetFoundedSearchObjects(int n)
    {
        foundedSearchObjects = n;
    }

    public int GetTotalSearchObjects()
    {
        return totalSerachObjects;
    }

    public int GetFoundedSearchObjects()
    {
        return foundedSearchObjects;
    }

    public string GetLastHelpedPatient()
    {
        return lastHelpedPatient;
    }
    public void SetLastHelpedPatient(string pId)
    {
        lastHelpedPatient = pId;
    }

    /// <summary>
    /// A getter with a side effect: a stored value of 0 or below, including the initial -1, is
    /// replaced by 15 and kept. After the first call prevRoomId stays 15 until set again, and
    /// nothing is saved.
    /// </summary>
    public int GetPrevRoomId()
    {
        if (prevRoomId <= 0)
        {
            prevRoomId = 15;
        }

        return prevRoomId;
    }
    public void SetPrevRoomId(int id)
    {
        prevRoomId = id;
    }

    public int GetChapter()
    {
        // Only exactly 0 is corrected to 1; negative chapters are returned unchanged.
        if (currentChapter == 0)
        {
            currentChapter = 1;
        }

        return currentChapter;
    }
    public void SetChapter(int ch)
    {
        currentChapter = ch;
        // Save writes the whole SaveInfo, so the current values of all six persisted fields go out
        // with the chapter.
        Save();
    }

    public void SetSearchRewardFlag()
    {
        searchRewardFlag = true;
    }

    public void ResetSearchRewardFlag()
    {
        searchRewardFlag = false;
    }

    public bool GetSearchRewardFlag()
    {
        return searchRewardFlag;
    }

    public void SetGeneratedCollectionsElements(System.Collections.Generic.List<CollectionElementData> elements)
    {
        generatedCollectionsElements = elements;
    }

    public System.Collections.Generic.List<CollectionElementData> GetGeneratedCollectionElements()
    {
        return generatedCollectionsElements;
    }

    public void ResetGeneratedCollectionsElements()
    {
        generatedCollectionsElements = new System.Collections.Generic.List<CollectionElementData>();
    }

    public void SetSearchTime(float t)
    {
        searchTime = t;
    }

    public float GetSearchTime()
    {
        return searchTime;
    }

    public void ResetSearchTime()
    {
        searchTime = 0f;
    }

    public void SetSearchLocation(int location_id)
    {
        searchLocation =location_id;
    }

    public int GetSearchLocation()
    {
        return searchLocation;
    }

    public void ResetSearchLocation()
    {
        // Unlike ResetState, which uses 0, this resets to -1.
        searchLocation = -1;
    }

    public SearchResultStatus GetLastSearchResultStatus()
    {
        return lastSearchResultStatus;
    }

    public void SetLastSearchResultStatus(SearchResultStatus status)
    {
        lastSearchResultStatus = status;
        // Only a failed result counts, and each call counts. Setting fail twice in a row adds two
        // to the counter and to the story quest counters.
        if (lastSearchResultStatus == SearchResultStatus.fail)
        {
            IncrementSearchCounter();
        }
    }

    public int GetSearchCounter()
    {
        return searchCounter;
    }
    private void IncrementSearchCounter()
    {
        ++searchCounter;
        Res.GetQuestManager().IncreaseCounterOnRunningStoryQuests();
    }

    public int GetLastSearchRoomId()
    {
        return lastSearchRoomId;
    }

    public void SetLastSearchRoomId(int id)
    {
        lastSearchRoomId = id;
    }

    public GameMode GetGameMode()
    {
        return gameMode;
    }

    public bool IsStoryAllreadyRestarted()
    {
        // Both the key must exist and its value must be 1; any other stored value reads as not
        // restarted.
        if (SaveManager.HasKey("RESTART_BUTTON_ALLREADY_WAS_USED") && SaveManager.GetInt("RESTART_BUTTON_ALLREADY_WAS_USED", 0) == 1)
            return true;
        else
            return false;
    }

    public string GetLastChargedCollection()
    {
        return lastChargedCollection;
    }

    public void SetLastChargedCollection(string lastChargedCollection)
    {
        this.lastChargedCollection = lastChargedCollection;
    }

    public DateTime GetPlayersUpdateTime()
    {
        return playersUpdateTime;
    }

    public void SetPlayersUpdateTime(DateTime dt)
    {
        playersUpdateTime = dt;
        Save();
    }

    public LocationType GetLocationType()
    {
        // Worked out from the current scene id on each call rather than stored, so it follows
        // scene loads.
        return Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
    }

    public void SetGameMode(GameMode gm)
    {
        GameMode prevGm = gameMode;
        gameMode = gm;
        // The state-changed message is sent even when the mode is unchanged. Only a real change
        // adds the mode-changed message, which carries the new mode and then the previous one.
        // Neither path saves.
        MessageSender.SendGameStateChangedMessage(GetStateParam());
        if (prevGm != gameMode)
        {
            MessageSender.SendGameModeChangedMessage(gameMode, prevGm);
        }
    }

    /// <summary>
    /// Game mode and location type come from the instance returned by Game.GetGameState() rather
    /// than from this object's fields; the other values come from this object. LastSearchRoomId is
    /// not set and stays 0.
    /// </summary>
    public GameStateParam GetStateParam()
    {
        GameStateParam gp = new GameStateParam();
        gp.GameMode = Game.GetGameState().GetGameMode();
        gp.LocationType = Game.GetGameState().GetLocationType();
        gp.PlayersUpdateTime = playersUpdateTime;
        gp.SearchStatus = lastSearchResultStatus;
        gp.SearchCounter = searchCounter;
        gp.Chapter = currentChapter;
        gp.PrevRoom = prevRoomId;

        return gp;
    }

    // MARK - for serialization


    public GameState.SaveInfo GetSaveable()
    {
        GameState.SaveInfo info = new GameState.SaveInfo();
        info.gameMode = this.gameMode;
        info.playersUpdateTime = this.playersUpdateTime.ToString();
        info.lastSearchResultStatus = this.lastSearchResultStatus;
        info.searchCounter = this.searchCounter;
        info.chapter = this.currentChapter;
        info.prevRoom = this.prevRoomId;

        return info;
    }
    public string GetSaveKey()
    {
        return "GAME_STATE";
    }

    public void Save()
    {
        SaveManager.Save(this);
    }

    public void Load()
    {
        // When SaveManager.Load returns null, every field keeps its current value.
        GameState.SaveInfo info = SaveManager.Load(this);

        if (info != null)
        {
            this.gameMode = info.gameMode;
            this.currentChapter = info.chapter;
            this.lastSearchResultStatus = info.lastSearchResultStatus;
            this.searchCounter = info.searchCounter;
            // A saved -1 loads as is; GetPrevRoomId later maps it to 15.
            this.prevRoomId = info.prevRoom;
            // A date that cannot be read, such as one saved under another language setting,
            // reads as DateTime.MinValue.
            DateTime.TryParse(info.playersUpdateTime, out this.playersUpdateTime);
        }
    }
}
