/*
 * Base for mini-story quests that stores the stage number, while subclasses supply the id, Verify,
 * tag conversion and save data. SetStage saves through MSManager when that singleton exists.
 * SetFromSaveData restores stage and tags, and a null record resets them to 0 and an empty tag
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.MS
{
	public abstract class MS_BASE
	{
		int stage;

		public abstract void Verify();
		public abstract string GetMSId();
		public abstract List<MSQuestTagData> GetTagsList();
		public abstract void SetFromTagsList(List<MSQuestTagData> tags);
		public abstract MSSaveData GetSaveData();

		public int GetStage()
		{
			return stage;
		}

		public void SetStage(int s)
		{
			stage = s;
			Debug.Log("stage for quest: " + GetMSId() + " equal to: " + stage);
			if(Singleton<MSManager>.GetSingleton(false) != null){
				Singleton<MSManager>.GetSingleton(false).Save();
			}
		}

		public void SetFromSaveData (MSSaveData sd)
		{
			if (sd != null)
			{
				stage = sd.stage;
				SetFromTagsList(sd.tags);
			}
			else
			{
				stage = 0;
				SetFromTagsList(new List<MSQuestTagData>());
			}
		}

		/// <summary>
		/// Clears only the stage; it neither resets tags nor triggers a save.
		/// </summary>
		public void Reset ()
		{
			stage = 0;
		}
	}
}
