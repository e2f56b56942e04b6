/*
 * Persistent singleton that owns the mini-story quests (here only MS001_QUEST). It answers stage
 * queries by quest id, saves and loads quest state through SaveManager, and shows note, mind and
 * reward panels once a delay has passed and no other window is open. Awake keeps the first
 * instance across scene loads and destroys later copies. After each scene load into a hallway
 * location it runs the quest's Verify.
 */
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.MS;
using UnityEngine;

public class MSManager : Singleton<MSManager>, ISaveableObject, ISaveable<MSManager.SaveData>
{
	public const string MS001 = "MS001";

	public class SaveData
	{
		public List<MSSaveData> saveDataList;
	}

	MS001_QUEST ms001 = new MS001_QUEST();

	public MS001_QUEST GetMS001()
	{
		return ms001;
	}

	/// <summary>
	/// Builds a fresh array on each call; GetStage, SetStage and GetSaveable all iterate it, so a
	/// new quest must be added here to be found or saved.
	/// </summary>
	MS_BASE[] GetQuests()
	{
		return new MS_BASE[]{ms001};
	}

	public int GetStage(string msId)
	{
		foreach (MS_BASE mQ in GetQuests())
		{
			if (mQ.GetMSId() == msId)
			{
				return mQ.GetStage();
			}
		}
		// An unknown id logs an error and returns 0, which cannot be told apart from a quest at
		// stage 0.
		Debug.LogError("mini story with id: " + msId + " not founded");
		return 0;
	}

	public void SetStage(string msid, int stage)
	{
		// Every quest with a matching id is updated, and an unknown id is silently ignored;
		// MS_BASE.SetStage then triggers a save.
		foreach (MS_BASE mQ in GetQuests())
		{
			if (mQ.GetMSId() == msid)
			{
				mQ.SetStage(stage);
			}
		}
	}

    /// <summary>
    /// Static, so the flag is shared by all instances and only the first one to wake survives.
    /// </summary>
    static bool created = false;
    private void Awake () {
        if(!created){
            created = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else{
            Destroy(this.gameObject);
            return;
        }
    }

    public void ShowNote (NotePanel.Data d, float delay)
    {
        StartCoroutine(CorShowNote(d, delay));
    }

    IEnumerator CorShowNote (NotePanel.Data d, float delay)
    {
        // A delay of 0 skips the wait and checks windows in the same frame.
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }
        if (!Game.GetWindowState().ExistWindows())
        {
            NotePanel.Create(d);
        }
        else
        {
            // Polls every 0.2 s until no window remains, so the panel never opens over another
            // window.
            do
            {
                yield return new WaitForSeconds(0.2f);
            }
            while (Game.GetWindowState().ExistWindows());
            NotePanel.Create(d);
        }
    }

    public void ShowMind (MSPlayerMindPanel.Data d, float delay)
    {
        StartCoroutine(CorShowMind(d, delay));
    }

    IEnumerator CorShowMind (MSPlayerMindPanel.Data d, float delay)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }
        if (!Game.GetWindowState().ExistWindows())
        {
            MSPlayerMindPanel.Create(d);
        }
        else
        {
            do
            {
                yield return new WaitForSeconds(0.2f);
            }
            while (Game.GetWindowState().ExistWindows());
            MSPlayerMindPanel.Create(d);
        }
    }

    public void ShowExpSilverReward(ExpSilverRewardPanel.Data d, float delay)
    {
        StartCoroutine(CorShowExpSilverReward(d, delay));
    }

    IEnumerator CorShowExpSilverReward (ExpSilverRewardPanel.Data d, float delay)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }
        if (!Game.GetWindowState().ExistWindows())
        {
            ExpSilverRewardPanel.Create(d);
        }
        else
        {
            do
            {
                yield return new WaitForSeconds(0.2f);
            }
            while (Game.GetWindowState().ExistWindows());
            ExpSilverRewardPanel.Create(d);
        }
    }

    void OnLevelWasLoaded (int lvl)
    {
        // Both singletons are null-checked first, since this can run in a scene that lacks them.
        if (Singleton<SceneManager>.GetSingleton(false) != null &&
        Res.GetLocationManager() != null &&
        Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId())
         == LocationType.hallway)
        {
            print("verifications of mini story");
            ms001.Verify();
        }
    }

	/// <summary>
	/// Clears the quest stage and the journal, then persists that reset state.
	/// </summary>
	public void ResetQuests()
	{
		ms001.Reset();
		Game.GetMSJournalManager().Reset();
		Game.Save();
	}

	public SaveData GetSaveable()
	{
		List<MSSaveData> list = new List<MSSaveData>();
		foreach (MS_BASE mQ in GetQuests())
		{
			list.Add(mQ.GetSaveData());
		}
		return new SaveData(){saveDataList = list};
	}

	public void Save()
	{
		SaveManager.Save<MSManager.SaveData>(this);
	}

	public void Load()
	{
		SaveData val = SaveManager.Load<MSManager.SaveData>(this);
		// A missing save or list leaves the quests unchanged; entries with ids other than MS001
		// are ignored.
		if (val != null && val.saveDataList != null)
		{
			foreach (MSSaveData mQSD in val.saveDataList)
			{
				if (mQSD.msid == MS001)
				{
					ms001.SetFromSaveData(mQSD);
				}
			}
		}
	}

	/// <summary>
	/// SaveManager stores and looks up this object's data under this key.
	/// </summary>
	public string GetSaveKey()
	{
		return "MS_QUEST_MANAGER";
	}
}
