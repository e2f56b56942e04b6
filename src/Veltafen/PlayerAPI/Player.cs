/*
 * Groups the player's managers for stats, friends, inventory, collections, locations, story
 * collections, active bonuses, manual, game counters, achievements, journal, tips and game center.
 * It creates them in the constructor and exposes each through a getter. HasCollectionInfo decides
 * ownership of a collection-related id by routing on its info type. Reset clears or resets each
 * subsystem.
 */
using Veltafen.Achievments;
using Veltafen.DataResources;
using Veltafen.MS;

namespace Veltafen.PlayerAPI
{
	public class Player
	{
		private PlayerStatsManager statsManager;
		private PlayerFriendsManager friendsManager;
		private PlayerInventoryManager inventoryManager;
		private PlayerCollectionManager collectionManager;
		private PlayerLocationsManager locationsManager;
		private PlayerStoryCollectionManager storyCollectionManager;
		private ActiveBonusManager activeBonusManager;
		private ManualManager manualManager;
		private GameCountersManager gameCountersManager;
		private AchievmentManager achievmentManager;
		private MSJournalManager msJournalManager;
        private TipsManager tipsManager;
        private GameCenterManager gameCenterManager;
		
		
		/// <summary>
		/// Only the stats manager is built from the supplied stats; every other manager is
		/// constructed without arguments.
		/// </summary>
		public Player(PlayerStats stats)
		{
			statsManager = new PlayerStatsManager(stats);
			friendsManager = new PlayerFriendsManager();
			inventoryManager = new PlayerInventoryManager();
			collectionManager = new PlayerCollectionManager();
			locationsManager = new PlayerLocationsManager();
			storyCollectionManager = new PlayerStoryCollectionManager();
			inventoryManager = new PlayerInventoryManager();
			activeBonusManager = new ActiveBonusManager();
			gameCountersManager = new GameCountersManager();
			achievmentManager = new AchievmentManager();
			msJournalManager = new MSJournalManager();
            tipsManager = new TipsManager();
            gameCenterManager = new GameCenterManager();
			manualManager = new ManualManager();
		}

		public AchievmentManager GetAchievmentManager()
		{
			return achievmentManager;
		}

		public GameCountersManager GetGameCountersManager()
		{
			return gameCountersManager;
		}

		public ActiveBonusManager GetActiveBonusManager()
		{
			return activeBonusManager;
		}

		public PlayerStatsManager GetStatsManager()
		{
			return statsManager;
		}

		public PlayerFriendsManager GetFriendsManager()
		{
			return friendsManager;
		}

		public PlayerInventoryManager GetInventoryManager()
		{
			return inventoryManager;
		}

		public PlayerCollectionManager GetCollectionManager()
		{
			return collectionManager;
		}

		public PlayerLocationsManager GetLocationsManager()
		{
			return locationsManager;
		}

		public PlayerStoryCollectionManager GetStoryCollectionManager()
        {
			return storyCollectionManager;
        }

		public MSJournalManager GetMSJournalManager()
        {
			return msJournalManager;
        }

        public TipsManager GetTipsManager()
        {
            return tipsManager;
        }

        public GameCenterManager GetGameCenterManager()
        {
            return gameCenterManager;
        }

		public ManualManager GetManualManager()
		{
			return manualManager;
		}

		/// <summary>
		/// Unknown ids return false. Charge elements and charge story collection elements are
		/// checked in the other-items inventory, and ingredients in the ingredient inventory, all
		/// by the given id. Collections and collection elements are checked in the collection
		/// manager by the info's own id.
		/// </summary>
		public bool HasCollectionInfo(string id)
        {
			ICollectionInfo info = ResUtils.GetCollectionInfo(id);

			if (info == null)
            {
				return false;
            }

			if (info.GetInfoType() == CollectionInfoType.ChargeElement)
            {
				return inventoryManager.GetOtherManager().HasItem(id);
            }

			if (info.GetInfoType() == CollectionInfoType.ChargeStoryCollectionElement)
            {
				return inventoryManager.GetOtherManager().HasItem(id);
            }

			if (info.GetInfoType() == CollectionInfoType.Collection)
            {
				return collectionManager.HasCollection(info.GetId());
            }

			if (info.GetInfoType() == CollectionInfoType.CollectionElement)
            {
				return collectionManager.HasCollectionElement(info.GetId());
            }

			if (info.GetInfoType() == CollectionInfoType.ingredient)
            {
				return inventoryManager.GetIngredientManager().HasItem(id);
            }
           
			// Any other info type logs an error and counts as not owned.
			UnityEngine.Debug.LogError("not founded ICollectionInfo type");


			return false;
        }

        /// <summary>
        /// Works through the Game accessors and the EnemyManager singleton rather than this
        /// instance's fields. It clears collections, inventory, stats, game state, manual quest
        /// helpers, locations, story collections, bonuses, enemies, counters, achievements, journal
        /// and quests. It then sets the three manual progress flags back to false.
        /// </summary>
        public void Reset()
        {
			Game.GetPlayerCollectionManager().Clear();
			Game.GetInventoryManager().Clear();
			Game.GetPlayerStats().ResetPlayer();
			Game.GetGameState().ResetState();
			Game.GetQuestManager().GetManualQuestHelper().ResetAll();
			Game.GetPlayerLocationsManager().ResetLocations();
			Game.GetPlayerStoryCollectionManager().RemoveAll();
			Game.GetActiveBonusManager().Clear();
			
			Singleton<EnemyManager>.GetSingleton().Clear();
			Game.GetGameCountersManager().ResetCounters();
			Game.GetAchievmentManager().ResetAchievments();
			Game.GetMSJournalManager().Reset();
			Game.GetMSManager().ResetQuests();
			Game.GetManualManager().SetManualCompleted(false);
			Game.GetManualManager().SetFirstSearchCompleted(false);
			Game.GetManualManager().SetStage2Completed(false);
        }
	}
}
