/*
 * Runs the end-of-room step after a search. ProcessPostRoom acts only while the game state's
 * search-reward flag is set, and it clears that flag first. It then updates records and location
 * progress, rolls random drops and builds an ExitRoomPanel.InitData from the drops plus location,
 * records, time, status and score, and opens the panel with it. GetRoomRewards takes such data and
 * grants the items, exp, silver and ingredients only when the search succeeded, then saves. Drop
 * chances are percentages that active bonus codes raise, and enemies present on the location can
 * cut exp and silver.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

public class RewardRoomManager
{
    public void ProcessPostRoom()
    {
        // The flag is reset before anything else runs, so a second call without a new search
        // produces no panel and no second set of drops.
        if (Game.GetGameState().GetSearchRewardFlag())
        {
            Game.GetGameState().ResetSearchRewardFlag();
            // UpdateStats runs before the data is built, so in network mode the Records read below
            // already include the record it has just added.
            UpdateStats();
            // Each Generate call rolls fresh random results, and the roll methods raise the
            // found-item counters at roll time, before GetRoomRewards grants anything.
            ExitRoomPanel.InitData data = new ExitRoomPanel.InitData
            {
                Elements =
                    GenerateElements(Game.GetGameState().GetGeneratedCollectionElements(),
                        Game.GetGameState().GetSearchLocation()),
                ChargeElements = GenerateChargeElements(),
                WeaponsElements = GenerateWeaponsElements(),
                Location = Res.GetLocationManager().GetLocation(Game.GetGameState().GetSearchLocation()),
                Records = Game.StorageManager.GetRecordsManager().GetRecords(Game.GetGameState().GetSearchLocation()),
                SearchTime = Game.GetGameState().GetSearchTime(),
                Status = Game.GetGameState().GetLastSearchResultStatus(),
                Manager = this,
                NumberTotal = Game.GetGameState().GetTotalSearchObjects(),
                NumberFounded = Game.GetGameState().GetFoundedSearchObjects(),
                CurrentScore =
                    Res.GetGamePlayResourceManager().GetRoomRecordPoints(Game.GetGameState().GetSearchTime(),
                        Game.GetPlayerLocationsManager().GetLocationRank(Game.GetGameState().GetSearchLocation())),
                Ingredients = GenerateIngredients(Game.GetGameState().GetSearchLocation())
            };
            ExitRoomPanel.Create(data);
        }
    }

    public void GetRoomRewards(ExitRoomPanel.InitData data)
    {
        // On any other status nothing is granted, but the save at the end still runs.
        if (data.Status == SearchResultStatus.success)
        {
            foreach (CollectionElementData cd in data.Elements)
            {
                // Each list entry gives one copy, so an element listed twice (a quest extra that
                // was also rolled) is granted twice.
                Game.GetPlayerCollectionManager().AddCollectionElement(cd.GetId(), 1);
                Game.GetQuestManager().VerifyFindCollectionElementQuestsAfterDroppedElementsOnRoom(data.Location.GetId(), cd.GetId());
            }
            foreach (ChargeElementData cd in data.ChargeElements)
            {
                Game.GetInventoryManager().GetOtherManager().AddItem(cd.GetId(), 1);
            }
            foreach (WeaponData cd in data.WeaponsElements)
            {
                Debug.Log("added charge item: " + cd.GetId());
                // Weapons go into the same "other" inventory manager as the charge items.
                Game.GetInventoryManager().GetOtherManager().AddItem(cd.GetId(), 1);
            }
            int locId = data.Location.GetId();
            LocationRank locRank = Game.GetPlayerLocationsManager().GetLocationRank(locId);
            // When GamePlay supplies room reward data, exp and silver come from its affected
            // values plus bonus additions, with no enemy reduction. Otherwise the location's
            // reward for the player's rank is used and passed through the enemy modifiers.
            if (GamePlay.GetRoomRewardData() != null)
            {
                Game.GetPlayerStats().AddExp(GamePlay.GetRoomRewardData().AffectedExp + GamePlay.GetRoomRewardData().BonusExpAddition, false);
                Game.GetPlayerStats().AddSilver(GamePlay.GetRoomRewardData().AffectedSilver + GamePlay.GetRoomRewardData().BonusSilverAddition, false);
            }
            else
            {
                // For example, a rank reward of 150 exp with a 20% enemy cut gives 120 to AddExp.
                int exp = data.Location.GetReward().GetExp(locRank);
                int modifiedExp = GetExpModifiedByEnemy(exp, locId);
                Game.GetPlayerStats().AddExp(modifiedExp, true);
                int silver = data.Location.GetReward().GetSilver(locRank);
                int modifiedSilver = GetSilverModifiedByEnemy(silver, locId);
                Game.GetPlayerStats().AddSilver(modifiedSilver, true);
            }
            foreach (IngredientData inData in data.Ingredients)
                Game.GetInventoryManager().GetIngredientManager().AddItem(inData.GetId(), 1);
        }
        Game.Save();
    }

    /// <summary>
    /// The cut is the enemy's tag times the number of such enemies affecting the location, read as
    /// a percent. For example, tag 10 and 2 enemies give 20%, so 150 becomes 150 - (int)30 = 120.
    /// The cast truncates the amount taken off, so 99 at 20% loses 19 and returns 80. Without an
    /// affecting enemy, baseExp is returned unchanged.
    /// </summary>
    public int GetExpModifiedByEnemy(int baseExp, int locationId)
    {
        if (EnemyManager.GetSingleton().ExistEnemyWhichAffectOnLocation("E0002", locationId))
        {
            Debug.Log(String.Format("Exist enemy {0} which affect on location: {1}", "E0002", locationId));
            EnemyData enemy = Res.GetNpcResourceManager().GetEnemy("E0002");
            int affectValue = enemy.GetTag() *
                                EnemyManager.GetSingleton()
                                    .GetEnemyWhichAffectOnLocationCount("E0002", locationId);
            float persent = affectValue/100f;
            int expOff = (int) (baseExp*persent);
            baseExp -= expOff;
            return baseExp;
        }

        return baseExp;
    }

    /// <summary>
    /// This works like GetExpModifiedByEnemy but uses enemy "E0003", and it also logs when no such
    /// enemy is present.
    /// </summary>
    public int GetSilverModifiedByEnemy(int baseSilver, int locationId)
    {
        if (EnemyManager.GetSingleton().ExistEnemyWhichAffectOnLocation("E0003", locationId))
        {
            Debug.Log(String.Format("Exist enemy {0} which affect on location: {1}", "E0003", locationId));
            EnemyData enemy = Res.GetNpcResourceManager().GetEnemy("E0003");
            int affectValue = enemy.GetTag()*
                              EnemyManager.GetSingleton()
                                  .GetEnemyWhichAffectOnLocationCount("E0003", locationId);
            float persent = affectValue/100f;
            int silverOff = (int) (baseSilver*persent);
            baseSilver -= silverOff;
            return baseSilver;
        }
        else
        {
            Debug.Log(String.Format("Not exist enemy {0} which affect on location: {1}", "E0003",
                locationId));
        }

        return baseSilver;
    }

    /// <summary>
    /// This runs only for a successful search. The new score comes from search time and location
    /// rank, the same formula ProcessPostRoom shows as CurrentScore. It is compared with the stored
    /// location record.
    /// </summary>
    private void UpdateStats()
    {
        if (Game.GetGameState().GetLastSearchResultStatus() == SearchResultStatus.success)
        {
            int oldRank = 0;
            int newRank = Res.GetGamePlayResourceManager().GetRoomRecordPoints(Game.GetGameState().GetSearchTime(), Game.GetPlayerLocationsManager().GetLocationRank(Game.GetGameState().GetSearchLocation()));
            // In both modes the score is stored on every success: it goes to the records manager
            // with the network feature on, or to the player's own top list with it off. Only the
            // all-users write further down depends on beating the old record.
            if (CrSettings.EnableNetworkFeature)
            {
                oldRank = Game.GetPlayerLocationsManager().GetRecord(Game.GetGameState().GetSearchLocation());
                Game.StorageManager.GetRecordsManager().AddRecord(Game.GetGameState().GetSearchLocation(), newRank);
            }
            else
            {
                oldRank = Game.GetPlayerLocationsManager().GetRecord(Game.GetGameState().GetSearchLocation());
                Game.StorageManager.GetTopManager().GetPlayerTopManager().SetTop(Game.StorageManager.GetUserManager().GetPlayerId(), Game.GetGameState().GetSearchLocation(), newRank);
            }
            
            // An equal score does not count as an improvement. The global write also needs an
            // initialized storage player.
            if (newRank > oldRank)
            {
                Game.GetPlayerLocationsManager().SetRecord(Game.GetGameState().GetSearchLocation(), newRank);
                if (Game.StorageManager.PlayerInitialized())
				{
					long id = Game.StorageManager.GetUserManager().GetPlayerId();
				    int locationId = Game.GetGameState().GetSearchLocation();
                    if (CrSettings.EnableNetworkFeature)
                        Game.StorageManager.WriteRecord(id, Game.GetPlayerStats().GetName(), locationId, newRank);
                    else
                        Game.StorageManager.GetTopManager().GetAllUsersTopManager().SetTop(id, locationId, newRank);
				}
            }
            // The location's progress value for the current rank is treated as a percent, so 25
            // adds 0.25 to the location's progress.
            Game.GetPlayerLocationsManager().AddProgress(Game.GetGameState().GetSearchLocation(), Res.GetLocationManager().GetLocation(Game.GetGameState().GetSearchLocation()).GetProgress().GetProgress(Game.GetPlayerLocationsManager().GetLocationRank(Game.GetGameState().GetSearchLocation())) / 100f);
        }
    }

    /// <summary>
    /// Only ingredients whose drop rooms include this location are candidates. Each one is rolled
    /// independently, so any number from none to all can drop.
    /// </summary>
    private List<IngredientData> GenerateIngredients(int locationId)
    {
        var possibleData = new List<IngredientData>();
        foreach (IngredientData d in Res.GetStoreResourceManager().GetIngredientManager().GetIngredients())
        {
            if (d.GetDropRooms().Contains(locationId))
                possibleData.Add(d);
        }
        Debug.Log("available list contains: " + possibleData.Count);
        var retVal = new List<IngredientData>();
        foreach (IngredientData d in possibleData)
        {
            float prob = d.GetDropProb();
            float ini = prob;
            // Bonus additions are computed from the unmodified chance and truncated to int. A 15%
            // base becomes 15 + (int)4.5 = 19 with BON005, and 19 + 15 = 34 with BON010 as well.
            if (Game.GetActiveBonusManager().HasActiveBonus("BON005"))
            {
                double p = ini * 0.3;
                prob += (int) p;
            }

            if (Game.GetActiveBonusManager().HasActiveBonus("BON010"))
            {
                double p = ini * 1.0;
                prob += (int)p;
            }

            // Random.value times 100 gives a number from 0 to 100. The strict comparison means a
            // chance of 0 never drops.
            var rnf = UnityEngine.Random.value * 100;
            if (rnf < prob)
                retVal.Add(d);
            Debug.Log("try generate ingredient: rnf: " + rnf + "  prob: " + prob);
        }
        return retVal;
    }

	/// <summary>
	/// Tutorial steps override the roll. At "ms_206" or "ms_107" exactly one fixed element is
	/// returned, with no counter increase and no quest extras.
	/// </summary>
	private List<CollectionElementData> GenerateElements(List<CollectionElementData> availableElements, int locationId)
    {
        var gennedItems = new List<CollectionElementData>();

        if (Game.GetManualManager().GetCurrentStep() == "ms_206")
        {
			var d = Res.GetCollectionDataManager().GetCollectionElementData("CE0002");
			gennedItems.Add(d);
        }

        else if (Game.GetManualManager().GetCurrentStep() == "ms_107")
        {
			var d = Res.GetCollectionDataManager().GetCollectionElementData("CE0003");
			gennedItems.Add(d);
        }
        else
        {
			foreach (CollectionElementData d in availableElements)
			{
				// Chances are percent values for this location and are converted to 0..1 below.
				// For example, 20 with BON003 becomes 20 + (int)7.0 = 27, then 0.27.
				float prob = d.GetLocationInfo(locationId).GetProb();
				float ini = prob;
				if (Game.GetActiveBonusManager().HasActiveBonus("BON003"))
				{
					var tmp = ini * 0.35;
					prob += (int)tmp;
				}

				if (Game.GetActiveBonusManager().HasActiveBonus("BON008"))
				{
					var tmp = ini * 1.0;
					prob += (int)tmp;
				}

				prob /= 100;

				float rnf = UnityEngine.Random.value;
				// Using <= lets a chance of 0 still hit when Random.value returns exactly 0.
				if (rnf <= prob)
				{
					gennedItems.Add(d);
					Game.GetGameCountersManager().IncreaseCounter("AC_FOUNDED_N_COLLECTION_ITEMS", 1);
				}
			}

			// Quest extras are added on top of the roll. They use the game state's search location
			// rather than the locationId argument, though ProcessPostRoom passes the same value
			// for both.
			Quest MQ0003 = Game.GetQuestManager().GetQuest("MQ0003");
			if (MQ0003.IsRunning() && MQ0003.GetState().IsAccepted() && Game.GetGameState().GetSearchLocation() == 9)
			{
				CollectionElementData it = Res.GetCollectionDataManager().GetCollectionElementData("CE0004");
				gennedItems.Add(it);
			}

			Quest MQ0005 = Game.GetQuestManager().GetQuest("MQ0005");
			if (MQ0005.IsRunning() && MQ0005.GetState().IsAccepted() && Game.GetGameState().GetSearchLocation() == 14)
			{
				CollectionElementData it = Res.GetCollectionDataManager().GetCollectionElementData("CE0001");
				gennedItems.Add(it);
			}
        }
        return gennedItems;
    }

    /// <summary>
    /// Every chargeable object is cast to ChargeElementData, and an entry of another type would
    /// throw here. Each one is rolled against its percent chance.
    /// </summary>
    private List<ChargeElementData> GenerateChargeElements()
    {
        var items = new List<ChargeElementData>();
        foreach (DifferentData data in Res.GetStoreResourceManager().GetDiffManager().GetChargeableObjects())
        {
            ChargeElementData ced = (ChargeElementData)data;
            if (UnityEngine.Random.value <= (ced.GetProb() / 100.0f))
            {
                items.Add(ced);
                Game.GetGameCountersManager().IncreaseCounter("AC_FOUNDED_N_CHARGE_ITEMS", 1);
            }
        }
        Quest MQ0003 = Game.GetQuestManager().GetQuest("MQ0003");
        // Adding the same entry twice makes GetRoomRewards grant two of that item.
        if (MQ0003.IsRunning() && Game.GetGameState().GetSearchLocation() == 9 && MQ0003.GetState().IsAccepted())
        {
            ChargeElementData che3 = (ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData("CH0001");
            items.Add(che3);
            items.Add(che3);
        }
        //quest MQ0005
        Quest MQ0005 = Game.GetQuestManager().GetQuest("MQ0005");
        if (MQ0005.IsRunning() && Game.GetGameState().GetSearchLocation() == 14 && MQ0005.GetState().IsAccepted())
        {
            ChargeElementData che3 = (ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData("CH0002");
            items.Add(che3);
            items.Add(che3);
        }
        return items;
    }

    /// <summary>
    /// At tutorial step "ms_206" only "W001" is returned, with no roll and no counter. Otherwise
    /// each weapon object is rolled against its percent chance.
    /// </summary>
    private List<WeaponData> GenerateWeaponsElements()
    {
        var items = new List<WeaponData>();
        
        if (Game.GetManualManager().GetCurrentStep() == "ms_206")
        {
            var w = (WeaponData)Res.GetStoreResourceManager().GetDiffManager().GetData("W001");
            items.Add(w);
        }
        else
        {

            foreach (WeaponData data in Res.GetStoreResourceManager().GetDiffManager().GetWeaponObjects())
            {
                if (UnityEngine.Random.value <= (data.GetProb() / 100.0f))
                {
                    items.Add(data);
                    Game.GetGameCountersManager().IncreaseCounter("AC_FOUNDED_N_WEAPONS_ITEMS", 1);
                }
            }

        }
        return items;
    }
}
