using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{
	/// <summary>
	/// The player's state of each location: opened or not, its rank with the progress towards the
	/// next one, the best record and the mode of its next search (1 brings the night spot). Saved
	/// under PLAYER_LOCATIONS.
	/// </summary>
	public class PlayerLocationsManager : ISaveable<List<PlayerLocationsManager.LocationState>>
	{
		public class LocationState
		{
			public int id;
			public bool opened;
			public LocationRank rank = LocationRank.Beginner;
			public float progress;
			public int record;
			public int mode;
		}

		private List<LocationState> states = new List<LocationState>();

		private LocationState Get(int locationId)
		{
			LocationState state = states.Find(s => s.id == locationId);
			if (state == null)
			{
				state = new LocationState { id = locationId };
				states.Add(state);
			}
			return state;
		}

		public bool IsOpened(int locationId)
		{
			return Get(locationId).opened;
		}

		public LocationRank GetLocationRank(int locationId)
		{
			return Get(locationId).rank;
		}

		public float GetProgress(int locationId)
		{
			return Get(locationId).progress;
		}

		public int GetRecord(int locationId)
		{
			return Get(locationId).record;
		}

		public void SetRecord(int locationId, int record)
		{
			Get(locationId).record = record;
		}

		public int GetLocationMode(int locationId)
		{
			return Get(locationId).mode;
		}

		public void Open(int locationId)
		{
			Get(locationId).opened = true;
			MessageSender.SendRoomStateChangedMessage(locationId, true);
		}

		/// <summary>
		/// Opens every location that asks for no price once the player has its level.
		/// </summary>
		public void UpdateLockedLocations()
		{
			foreach (Location location in Res.GetLocationManager().GetLocations())
			{
				LocationUnlockInfo info = location.GetUnlockInfo();
				if (!IsOpened(location.GetId()) && (info == null || (info.GetPrice() == 0 && Game.GetPlayerStats().GetLevel() >= info.GetMinLevel())))
				{
					Open(location.GetId());
				}
			}
		}

		/// <summary>
		/// A full bar of progress gives the next rank and starts the bar again; the last rank keeps a
		/// full bar.
		/// </summary>
		public void AddProgress(int locationId, float progress)
		{
			LocationState state = Get(locationId);
			state.progress += progress;
			while (state.progress >= 1f && state.rank < LocationRank.Hunter)
			{
				state.progress -= 1f;
				state.rank++;
			}
			state.progress = Mathf.Min(state.progress, 1f);
		}

		public void SetLocationMode(int locationId, int mode)
		{
			Get(locationId).mode = mode;
			MessageSender.SendLocationModeChangedMessage(locationId, mode);
		}

		public void GenerateNewLocationMode(int locationId)
		{
			SetLocationMode(locationId, Random.Range(0, 2));
		}

		public void ResetLocation(int locationId)
		{
			states.RemoveAll(s => s.id == locationId);
		}

		public void ResetLocations()
		{
			states.Clear();
		}

		public List<LocationState> GetSaveable()
		{
			return states;
		}

		public void Save()
		{
			SaveManager.Save<List<LocationState>>(this);
		}

		public void Load()
		{
			states = SaveManager.Load<List<LocationState>>(this) ?? new List<LocationState>();
		}

		public string GetSaveKey()
		{
			return "PLAYER_LOCATIONS";
		}
	}
}
