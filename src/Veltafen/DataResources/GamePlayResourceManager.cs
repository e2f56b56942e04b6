using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The rules of Data/gameplay: the experience each level needs, the searchable objects of a group for
	/// each rank, the room record points, the patients' chance and the search time.
	/// </summary>
	public class GamePlayResourceManager
	{
		private Dictionary<int, int> levelExperience;
		private Dictionary<LocationRank, int> soGroupCount;
		private RoomRecordParams roomRecordParams;
		private int patientCreationProb;
		private bool patientsOnlyAfterSearchCreation;
		private int baseSearchTime;

		public GamePlayResourceManager(Dictionary<int, int> levelExperience, Dictionary<LocationRank, int> soGroupCount)
		{
			this.levelExperience = levelExperience;
			this.soGroupCount = soGroupCount;
		}

		/// <summary>
		/// The experience at which the level starts; -1 past the last level.
		/// </summary>
		public int GetExpForLevel(int level)
		{
			int exp;
			return levelExperience.TryGetValue(level, out exp) ? exp : -1;
		}

		public int GetGroupCount(LocationRank rank)
		{
			return soGroupCount[rank];
		}

		public int GetRoomRecordPoints(float searchTime, LocationRank rank)
		{
			RoomRecordParams p = roomRecordParams;
			float part = p.TMAX <= p.TMIN ? 1f : Mathf.Clamp01((p.TMAX - searchTime) / (p.TMAX - p.TMIN));
			return Mathf.RoundToInt(p.CMIN + (p.CMAX - p.CMIN) * part) * (int)rank;
		}

		public void SetRoomRecordParams(RoomRecordParams roomRecordParams)
		{
			this.roomRecordParams = roomRecordParams;
		}

		public void SetPatientCreationProb(int prob)
		{
			patientCreationProb = prob;
		}

		public int GetPatientCreationProb()
		{
			return patientCreationProb;
		}

		public void SetPatientsOnlyAfterSearchCreation(bool value)
		{
			patientsOnlyAfterSearchCreation = value;
		}

		public bool GetPatientsOnlyAfterSearchCreation()
		{
			return patientsOnlyAfterSearchCreation;
		}

		public void SetGameModeCounter(int counter) { }

		public void SetBaseSearchTime(int seconds)
		{
			baseSearchTime = seconds;
		}

		public int GetBaseSearchTime()
		{
			return baseSearchTime;
		}
	}
}
