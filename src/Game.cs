/*
 * Keeps the game's global state in static fields behind a facade: the game state, the window
 * registry, the current player and a lazily chosen storage manager. InitGame builds these objects
 * and then calls Load, which pulls saved data into the player's managers, the quest data, the
 * storage manager and several scene singletons. Save pushes the same data back and ends with
 * SaveManager.SaveAll. Most manager accessors go through the current player, so after ReloadGame
 * swaps the player they return the new player's managers. Initialized reports whether InitGame or
 * ReloadGame has finished.
 */
using UnityEngine;

using Veltafen.DataResources;
using Veltafen.PlayerAPI;
using Veltafen.Quests;
using Veltafen.Achievments;
using Veltafen.MS;
public class Game
{
    private const string VERSION_GUM_KEY = "GAME_VERSION_FOR_UPDATE_GUMMING";
	#region fields
	/// <summary>
	/// All three stay null until InitGame, and ReloadGame replaces only player.
	/// </summary>
	private static GameState gameState = null;
	private static WindowState windowState = null;
	private static Veltafen.PlayerAPI.Player player = null;
    private static IStorageManager storageManager = null;
    private static bool initialized = false;
	#endregion

	#region static methods
	public static void InitGame()
	{
		gameState = new GameState();
        // The player has to exist before Load, because the player-based getters used there
        // dereference it.
        player = new Veltafen.PlayerAPI.Player(new PlayerStats("choose your name", 1, 0, 0, 0, 50, 50, 1));
        windowState = new WindowState();
        // Both volumes are zeroed before Load. The levels read right after Load are the ones it
        // left in place, and they are held back until the HUD is initialized and initialized is
        // set.
        SoundManager.GetSingleton(false).SetVolume(0);
        MusicManager.GetSingleton(false).SetVolume(0);
        Load();
        float soundV = SoundManager.GetSingleton(false).GetVolume();
        float musicV = MusicManager.GetSingleton(false).GetVolume();
        SoundManager.GetSingleton(false).SetVolume(0);
        MusicManager.GetSingleton(false).SetVolume(0);
        if (HUDPanel.GetSingleton(false))
        {
             HUDPanel.GetSingleton(false).Init(player.GetStatsManager().GetStats().GetParam(StatsType.all));
        }
        initialized = true;
        SoundManager.GetSingleton(false).SetVolume(soundV);
        MusicManager.GetSingleton(false).SetVolume(musicV);
	}
    public static void GummingGameVersions()
    {
        // The conversion below runs only on the call that first writes VERSION_GUM_KEY, and only
        // when the saved TRAILER_ALREADY_PLAYER value is non-zero. Every later call finds the key
        // and leaves trialPresent at 0.
        int trialPresent = 0;
        if (!SaveManager.HasKey(VERSION_GUM_KEY))
        {
            SaveManager.SetInt(VERSION_GUM_KEY,Veltafen.DataResources.Settings.GetGameVersion());
            trialPresent = SaveManager.GetInt("TRAILER_ALREADY_PLAYER", 0);
        }
        else
        {
            trialPresent = 0;
        }
        if (trialPresent != 0)
        {
            // The amount passed to AddGold is the player's current gold, for example 300 when the
            // player holds 300.
            int g = Game.GetPlayerStats().GetGold();
            Game.GetPlayerStats().AddGold(g, false);
            // The two chapter checks chain. A nightmare save at chapter 3 moves to 5, and if quest
            // CHQ0004 is completed the second check moves it on to 7 in the same call. A
            // normal-mode save at chapter 5 with that quest completed goes to 7 and switches to
            // nightmare.
            if (Game.GetGameState().GetChapter() == 3 && Game.GetGameState().GetGameMode() == GameMode.nightmare)
            {
                Game.GetGameState().SetChapter(5);
            }
            if(Game.GetGameState().GetChapter() == 5 && Game.GetQuestManager().GetQuest("CHQ0004").GetState().GetStatus() == QuestStatus.completed)
            {
                Game.GetGameState().SetChapter(7);
                if(Game.GetGameState().GetGameMode() == GameMode.normal)
                {
                    Game.GetGameState().SetGameMode(GameMode.nightmare);
                }
            }
        }
    }
    public static bool Initialized()
    {
        return initialized;
    }
	public static void ResetGame()
	{
        // Only the player is reset; gameState and windowState are left as they are.
        GetPlayer().Reset();
    }
    /// <summary>
    /// initialized is false while the fresh player loads and the HUD and quest list are rebuilt.
    /// Game state, window state and the storage manager are kept as objects, though Load still
    /// reloads the game state and the storage manager.
    /// </summary>
    public static void ReloadGame()
    {
        initialized = false;
        player = new Player(new PlayerStats("choose your name", 1, 0, 0, 0, 50, 50, 1));
        Load();
        if (HUDPanel.GetSingleton(false))
        {
            HUDPanel.GetSingleton(false).Init(player.GetStatsManager().GetStats().GetParam(StatsType.all));
        }
        if(QuestListPanel.GetSingleton(false))
        {
            QuestListPanel.GetSingleton(false).Reload();
        }
        initialized = true;
    }
	public static GameState GetGameState()
	{
		return gameState;
	}
	public static WindowState GetWindowState()
	{
		return windowState;
	}
    public static Veltafen.PlayerAPI.Player GetPlayer()
	{
		return player;
	}
    public static IStorageManager StorageManager
    {
        get
        {
            // The choice is made on first access and cached, so a later change of
            // CrSettings.EnableNetworkFeature has no effect. If the chosen singleton is null,
            // nothing is cached and the next access tries again.
            if (storageManager == null)
            {
                if (CrSettings.EnableNetworkFeature)
                {
                    storageManager = NetworkManager.GetSingleton(false);
                }
                else
                {
                    storageManager = Brimeno.LocalDataManager.GetSingleton(false);
                }
            }
            return storageManager;
        }
    }
    #region managers
    /// <summary>
    /// The player-based wrappers dereference the current player without a check, so calling them
    /// before InitGame throws instead of returning null.
    /// </summary>
    public static PlayerInventoryManager GetInventoryManager()
    {
        return Game.GetPlayer().GetInventoryManager();
    }
    public static PlayerFriendsManager GetFriendsManager()
    {
        return Game.GetPlayer().GetFriendsManager();
    }
    public static PlayerStats GetPlayerStats()
    {
        return GetPlayer().GetStatsManager().GetStats();
    }
    public static PlayerCollectionManager GetPlayerCollectionManager()
    {
        return GetPlayer().GetCollectionManager();
    }
	/// <summary>
	/// Collection, NPC and quest data come from Res, and the stock and MS managers are scene
	/// singletons, so these accessors do not change when the player is replaced.
	/// </summary>
	public static CollectionDataManager GetCollectionResourceManager()
	{
		return Res.GetCollectionDataManager();
	}
    public static NpcDataManager GetNpcResourceMananger()
    {
        return Res.GetNpcResourceManager();
    }
    public static StockManager GetStockManager()
    {
        return StockManager.GetSingleton(false);
    }
	public static QuestManager GetQuestManager()
	{
		return Res.GetQuestManager();
	}
    public static PlayerStatsManager GetPlayerStatsManager()
    {
        return GetPlayer().GetStatsManager();
    }
    public static PlayerLocationsManager GetPlayerLocationsManager()
    {
        return GetPlayer().GetLocationsManager();
    }
	public static PlayerStoryCollectionManager GetPlayerStoryCollectionManager()
	{
		return GetPlayer().GetStoryCollectionManager();
	}
	public static ActiveBonusManager GetActiveBonusManager()
	{
		return GetPlayer().GetActiveBonusManager();
	}
	public static GameCountersManager GetGameCountersManager()
	{
		return GetPlayer().GetGameCountersManager();
	}
    public static AchievmentManager GetAchievmentManager()
    {
        return GetPlayer().GetAchievmentManager();
    }
    public static MSJournalManager GetMSJournalManager()
    {
        return GetPlayer().GetMSJournalManager();
    }
    public static MSManager GetMSManager()
    {
        return MSManager.GetSingleton(false);
    }
    public static TipsManager GetTipsManager()
    {
        return GetPlayer().GetTipsManager();
    }
    public static GameCenterManager GetGameCenterManager()
    {
        return GetPlayer().GetGameCenterManager();
    }
    public static ManualManager GetManualManager()
    {
        return GetPlayer().GetManualManager();
    }
    #endregion
    public static void Save()
    {
        if (GetPlayerCollectionManager() != null)
        {
            GetPlayerCollectionManager().Save();
        }
        if (GetInventoryManager() != null)
        {
            GetInventoryManager().Save();
        }
        if (GetPlayerStatsManager() != null)
        {
            GetPlayerStatsManager().Save();
        }
        if (GetGameState() != null)
        {
            GetGameState().Save();
        }
        if (GetQuestManager() != null)
        {
            GetQuestManager().Save();
        }
        // StorageManager.Save is called without a null check, between the quest and location
        // steps. An exception here ends the method before the later steps and SaveAll.
        StorageManager.Save();
        if (GetPlayerLocationsManager() != null)
        {
            GetPlayerLocationsManager().Save();
        }
        if (GetPlayerStoryCollectionManager() != null)
        {
            GetPlayerStoryCollectionManager().Save();
        }
        if (GetActiveBonusManager() != null)
        {
            GetActiveBonusManager().Save();
        }
        if (GetAchievmentManager() != null)
        {
            GetAchievmentManager().Save();
        }
        if (GetGameCountersManager() != null)
        {
            GetGameCountersManager().Save();
        }
        if (GetMSJournalManager() != null)
        {
            GetMSJournalManager().Save();
        }
        if (GetMSManager() != null)
        {
            GetMSManager().Save();
        }
        if (GetManualManager() != null)
        {
            GetManualManager().Save();
        }
        #region managers
        // Scene singletons are tested for existence with their implicit bool conversion rather
        // than a null comparison.
        if (EnemyManager.GetSingleton(false))
        {
            EnemyManager.GetSingleton(false).Save();
        }
        if (PatientManager.GetSingleton(false))
        {
            PatientManager.GetSingleton(false).Save();
        }
        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton(false).Save();
        }
        if (MusicManager.GetSingleton(false))
        {
            MusicManager.GetSingleton(false).Save();
        }
        #endregion

        // SaveAll is the final step and runs only if none of the calls above threw.
        SaveManager.SaveAll();
    }
    public static void Load()
    {
        // The first nine steps follow Save's order. After them, the enemy, patient, sound and
        // music managers run before achievements, counters, journal, MS and manual. A null among
        // the eight checked player and data managers, or a missing enemy or patient manager, is
        // logged as an error, while the rest are skipped silently.
        if (GetPlayerCollectionManager() != null)
        {
            GetPlayerCollectionManager().Load();
        }
        else
        {
            Debug.LogError("player collection manager is null");
        }
        if (GetInventoryManager() != null)
        {
            GetInventoryManager().Load();
        }
        else
        {
            Debug.LogError("inventory manager is null");
        }
        if (GetPlayerStatsManager() != null)
        {
            GetPlayerStatsManager().Load();
        }
        else
        {
            Debug.LogError("stats manager is null");
        }
        if (GetGameState() != null)
        {
            GetGameState().Load();
        }
        else
        {
            Debug.LogError("game state is null ");
        }
        if (GetQuestManager() != null)
        {
            GetQuestManager().Load();
        }
        else
        {
            Debug.LogError("quest manager is null ");
        }
        StorageManager.Load();
        if (GetPlayerLocationsManager() != null)
        {
            GetPlayerLocationsManager().Load();
        }
        else
        {
            Debug.LogError("player location manager is null");
        }
        if (GetPlayerStoryCollectionManager() != null)
        {
            GetPlayerStoryCollectionManager().Load();
        }
        else
        {
            Debug.LogError("player story collections manager not founded");
        }
        if (GetActiveBonusManager() != null)
        {
            GetActiveBonusManager().Load();
        }
        else
        {
            Debug.LogError("ActiveBonusManager is null");
        }

        #region managers
        if (EnemyManager.GetSingleton(false))
        {
            EnemyManager.GetSingleton(false).Load();
        }
        else
        {
            Debug.LogError("Enemy manager not exist ");
        }
        if(PatientManager.GetSingleton(false))
        {
            PatientManager.GetSingleton(false).Load();
        }
        else
        {
            Debug.LogError("Patient manager not exist ");
        }
        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton(false).Load();
        }
        if (MusicManager.GetSingleton(false))
        {
            MusicManager.GetSingleton(false).Load();
        }
        #endregion
        if (GetAchievmentManager() != null)
        {
            GetAchievmentManager().Load();
        }
        if (GetGameCountersManager() != null)
        {
            GetGameCountersManager().Load();
        }
        if (GetMSJournalManager() != null)
        {
            GetMSJournalManager().Load();
        }
        if (GetMSManager())
        {
            GetMSManager().Load();
        }
        if (GetManualManager() != null)
        {
            GetManualManager().Load();
        }
    }
	#endregion
}
