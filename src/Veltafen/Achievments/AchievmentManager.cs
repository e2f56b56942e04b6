/*
 * Holds the live achievement list and its persistence. Load rebuilds the list from the achievement
 * definitions and gives each achievement its saved rank, or rank 0 when there is no save or the
 * save has no entry for it. GetSaveable writes back id and rank pairs. A game counter change calls
 * Verify on the achievement tied to that counter key, and ResetAchievmentCounter maps the other
 * way, from achievement id to counter.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.Achievments {
public class AchievmentManager: ISaveableObject, ISaveable<AchievmentSaveData> {
	
	/// <summary>
	/// Highest rank; the reward controller shows no popup for ranks above it.
	/// </summary>
	public const int MAX_RANK = 5;
	public const bool ACHIEVMENTS_ENABLED = true;
	
	/// <summary>
	/// Empty until Load runs; Load replaces the list rather than filling it.
	/// </summary>
	private List<Achievment> achievments;
	
	public AchievmentManager() {
		achievments = new List<Achievment>();
	}
	
	/// <summary>
	/// Returns the live list, so a reference taken before Load still points to the old list.
	/// </summary>
	public List<Achievment> Achievments {
		get {
			return achievments;
		}
	}
	
	public void ResetAchievments() {
		foreach (Achievment a in achievments) {
			a.ResetState();
		}
	}
	
	/// <summary>
	/// True when the rank is below the achievement's next unopened rank. Example: with
	/// NextNotOpenedRank 3, ranks 0 to 2 count as opened and 3 does not; an unknown id gives false.
	/// </summary>
	public bool IsRankOpened(string aid, int rank) {
		foreach (Achievment a in achievments) {
			if (a.Data.Id == aid && rank<a.NextNotOpenedRank) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Linear search by id; returns the first match or null.
	/// </summary>
	public Achievment GetAchievment(string aid) {        
		foreach (Achievment a in achievments) {
			if (a.Data.Id == aid) {
				return a;
			}
		}
		return null;
	}
	/// <summary>
	/// An unknown id is only logged, not thrown.
	/// </summary>
	private void VerifyAchievment(string aid) {
        Achievment a = GetAchievment(aid);
		if (a != null) {
			a.Verify();
		}
		else {
			Debug.LogError("not found achievment for key: "+aid);
		}
	}
	/// <summary>
	/// Each listed counter key triggers Verify on exactly one achievement, and other keys are
	/// ignored. A new achievement needs a case here and a matching case in ResetAchievmentCounter.
	/// </summary>
	public void GameCounterChanged(string key) {		
		switch (key) {
			case "AC_MEET_N_PATIENTS": 
				VerifyAchievment("A0001");
				break;
			case "AC_KILL_N_ENEMIES" :
				VerifyAchievment("A0002");
				break;
			case "AC_KILL_N_E0001" :
				VerifyAchievment("A0003");
				break;
			case "AC_KILL_N_E0002" :
				VerifyAchievment("A0004");
				break;
			case "AC_KILL_N_E0003" :
				VerifyAchievment("A0005");
				break;
			case "AC_KILL_N_E0004" :
				VerifyAchievment("A0006");
				break;
			case "AC_SUCCESS_N_SEARCH": 
				VerifyAchievment("A0007");
				break;
			case "AC_FAIL_N_SEARCH" :
				VerifyAchievment("A0008");
				break;
			case "AC_FOUNDED_N_COLLECTION_ITEMS" :
				VerifyAchievment("A0009");
				break;
			case "AC_FOUNDED_N_CHARGE_ITEMS" :
				VerifyAchievment("A0010");
				break;
			case "AC_FOUNDED_N_WEAPONS_ITEMS" :
				VerifyAchievment("A0011");
				break;
			case "AC_BUY_N_STORE_ITEMS":
				VerifyAchievment("A0012");
				break;
			case "AC_BUY_N_TOOLS_ITEMS":
				VerifyAchievment("A0013");
				break;
			case "AC_USE_N_TOOLS":
				VerifyAchievment("A0014");
				break;
			case "AC_BUY_N_STORE_BONUSES" :
				VerifyAchievment("A0015");
				break;
			case "AC_BUY_N_STORE_FOODS":
				VerifyAchievment("A0016");
				break;
			case "AC_CHARGE_N_COLLECTIONS": 
				VerifyAchievment("A0017");
				break;
			case "AC_USE_N_CHARGE_ITEMS" :
				VerifyAchievment("A0018");
				break;
			case "AC_N_FRIENDS" :
				VerifyAchievment("A0019");
				break;
			case "AC_RECEIVE_N_GIFTS" : 
				VerifyAchievment("A0020");
				break;
			case "AC_SEND_N_GIFTS" :
				VerifyAchievment("A0021");
				break;
			case "AC_PLAYER_LEVEL_N" :
				VerifyAchievment("A0022");
				break;
			case "AC_RESTORE_N_HEALTH" :
				VerifyAchievment("A0023");
				break;
			case "AC_COMPLETE_N_SIDE_QUESTS" :
				VerifyAchievment("A0024");
				break;
			case "AC_ADD_N_SILVER" :
				VerifyAchievment("A0025");
				break;
			case "AC_HALLWAY_COUNTER":
				VerifyAchievment("A0026");
				break;
			case "AC_EVERY_DAY_BONUS_COUNTER":
				VerifyAchievment("A0027");
				break;
		}
	}
	/// <summary>
	/// Inverse of GameCounterChanged: resets the counter that feeds the given achievement; unknown
	/// ids do nothing.
	/// </summary>
	public void ResetAchievmentCounter(string aid) {		
		switch (aid) {
			case "A0001" :
				Game.GetGameCountersManager().ResetCounter("AC_MEET_N_PATIENTS");
				break;
			case "A0002" :
				Game.GetGameCountersManager().ResetCounter("AC_KILL_N_ENEMIES");
				break;
			case "A0003" :
				Game.GetGameCountersManager().ResetCounter("AC_KILL_N_E0001");
				break;
			case "A0004" :
				Game.GetGameCountersManager().ResetCounter("AC_KILL_N_E0002");
				break;
			case "A0005" :
				Game.GetGameCountersManager().ResetCounter("AC_KILL_N_E0003");
				break;
			case "A0006" :
				Game.GetGameCountersManager().ResetCounter("AC_KILL_N_E0004");
				break;
			case "A0007" :
				Game.GetGameCountersManager().ResetCounter("AC_SUCCESS_N_SEARCH");
				break;
			case "A0008" :
				Game.GetGameCountersManager().ResetCounter("AC_FAIL_N_SEARCH");
				break;
			case "A0009" :
				Game.GetGameCountersManager().ResetCounter("AC_FOUNDED_N_COLLECTION_ITEMS");
				break;
			case "A0010" :
				Game.GetGameCountersManager().ResetCounter("AC_FOUNDED_N_CHARGE_ITEMS");
				break;
			case "A0011" :
				Game.GetGameCountersManager().ResetCounter("AC_FOUNDED_N_WEAPONS_ITEMS");
				break;
			case "A0012" :
				Game.GetGameCountersManager().ResetCounter("AC_BUY_N_STORE_ITEMS");
				break;
			case "A0013" :
				Game.GetGameCountersManager().ResetCounter("AC_BUY_N_TOOLS_ITEMS");
				break;
			case "A0014" :
				Game.GetGameCountersManager().ResetCounter("AC_USE_N_TOOLS");
				break;
			case "A0015" :
				Game.GetGameCountersManager().ResetCounter("AC_BUY_N_STORE_BONUSES");
				break;
			case "A0016" :
				Game.GetGameCountersManager().ResetCounter("AC_BUY_N_STORE_FOODS");
				break;
			case "A0017" :
				Game.GetGameCountersManager().ResetCounter("AC_CHARGE_N_COLLECTIONS");
				break;
			case "A0018" :
				Game.GetGameCountersManager().ResetCounter("AC_USE_N_CHARGE_ITEMS");
				break;
			case "A0019" :
				Game.GetGameCountersManager().ResetCounter("AC_N_FRIENDS");
				break;
			case "A0020" :
				Game.GetGameCountersManager().ResetCounter("AC_RECEIVE_N_GIFTS");
				break;
			case "A0021" :
				Game.GetGameCountersManager().ResetCounter("AC_SEND_N_GIFTS");
				break;
			case "A0022" :
				Game.GetGameCountersManager().ResetCounter("AC_PLAYER_LEVEL_N");
				break;
			case "A0023" :
				Game.GetGameCountersManager().ResetCounter("AC_RESTORE_N_HEALTH");
				break;
			case "A0024" :
				Game.GetGameCountersManager().ResetCounter("AC_COMPLETE_N_SIDE_QUESTS");
				break;
			case "A0025" :
				Game.GetGameCountersManager().ResetCounter("AC_ADD_N_SILVER");
				break;
			case "A0026" :
				Game.GetGameCountersManager().ResetCounter("AC_HALLWAY_COUNTER");
				break;
			case "A0027" :
				Game.GetGameCountersManager().ResetCounter("AC_EVERY_DAY_BONUS_COUNTER");
				break;
		}		
	}
		
	/// <summary>
	/// Achievements without a state are left out of the save, so they load back at rank 0.
	/// </summary>
	public AchievmentSaveData GetSaveable()
	{
		List<AchievmentSaveInfo> lst = new List<AchievmentSaveInfo>();
		foreach (Achievment a in achievments) {
			AchievmentState aa = a.State;
			if (aa != null) {
				lst.Add(new AchievmentSaveInfo{id = aa.Id, rank = aa.Rank});
			}
		}
		   
		return new AchievmentSaveData{saveList = lst};
	}
	public void Save() {
		SaveManager.Save(this);	
	}
	
	/// <summary>
	/// Saved entries whose id has no definition in Res are ignored, because the loop walks the
	/// definitions and not the save.
	/// </summary>
	public void Load() {
		AchievmentSaveData data = SaveManager.Load(this);
		achievments = new List<Achievment>();
		// Fresh Achievment objects replace the old ones, so objects still held from the old list
		// keep their old state.
		foreach (AchievmentData a in Res.GetAchievments()) {
			achievments.Add(new Achievment(a));
		}
		
		if (data != null) {
			if (data.saveList != null) {
				foreach (Achievment a in achievments) {
					// Example: a save holding A0001 at rank 2 gives A0001 rank 2 and every other
					// achievement rank 0.
					AchievmentSaveInfo info = GetAchievmentSaveInfo(data.saveList, a.Data.Id);
					if (info != null) {
						a.SetState(new AchievmentState(info.id, info.rank));
					} else {
						a.SetState(AchievmentState.GetDefaultState(a.Data.Id));
					}
				}
			} else {
				foreach (Achievment a in achievments) {
					a.SetState(AchievmentState.GetDefaultState(a.Data.Id));
				}
			}
		} else {
			// With no save at all, every achievement starts at rank 0, as when the save has no
			// list.
			foreach (Achievment a in achievments) {
				a.SetState(AchievmentState.GetDefaultState(a.Data.Id));
			}
		}
		
	}
	
	/// <summary>
	/// Key under which SaveManager stores this data.
	/// </summary>
	public string GetSaveKey()
	{
		return "ACHIEVMENTS";
	}
	
	/// <summary>
	/// If the save holds duplicate ids, the first entry wins; returns null when there is no match.
	/// </summary>
	private AchievmentSaveInfo GetAchievmentSaveInfo(List<AchievmentSaveInfo> lst, string id) {
		foreach (AchievmentSaveInfo asi in lst) {
			if (asi.id == id) {
				return asi;
			}
		}
		
		return null;
	}
}
}
