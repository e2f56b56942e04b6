/*
 * Manages the game's local data through a persistent component that owns a top-list manager, a
 * user-data manager and a records manager, and hands each out through a getter. Load sets a fixed
 * local player, loads the records, rebuilds the top list from SaveManager's records server and
 * then calls Save. Save writes the records and then stores a SaveInfo built by GetSaveable, but
 * only when the player id in it is positive. Awake registers the exist-user callbacks, which only
 * write to the log.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Brimeno
{	
	using Data = Veltafen.Data;

	[RequireComponent(typeof(ExistUserHandler))]
	public class LocalDataManager : Singleton<LocalDataManager>, ISaveableObject, ISaveable<LocalDataManager.SaveInfo>, IStorageManager
	{
		/// <summary>
		/// Starts with two empty lists, so the getter has something to return before Load replaces
		/// it.
		/// </summary>
		private TopManager topManager = new TopManager(new List<TopData>(), new List<TopData>());
	    public TopManager GetTopManager() { return topManager; }

		private LocalUserDataManager userDataManager = new LocalUserDataManager();
		public IUserDataManager GetUserManager() { return userDataManager; }

		private Data.RecordsManager recordsManager = new Data.RecordsManager();
		public Data.RecordsManager GetRecordsManager() { return recordsManager; }

		public class SaveInfo
		{
			public long id;
			public DateTime saveTime;

			public SaveInfo() {}
		}

		public class InitInfo
		{
			public Data.UserData Player {get; set;}
			public List<Data.UserData> Friends {get; set;}

			public InitInfo() {}
		}

		private bool playerInitialized = false;
		private bool managerInitialized = false;

		#region MonoBehaviour Implementation

		void Awake()
		{
			// The flag makes sure the callbacks are registered only once for this instance.
			if (!managerInitialized)
			{
				managerInitialized = true;
				GetComponent<ExistUserHandler>().RegisterAction(OnExistUser, OnExistUserError);
				DontDestroyOnLoad(gameObject);
			}
		}

		#endregion

		#region Events

		void OnExistUser(long user, int status)
		{
			Debug.Log("On Exist User");
		}

		void OnExistUserError(int error) {
			Debug.LogError(error);
		}

		#endregion

		/// <summary>
		/// Builds a new, fixed UserData with id 1 on every call, so SetPlayer and the log line
		/// below see equal but separate objects.
		/// </summary>
		private Data::UserData getPlayer()
		{
			Data::UserData player = new Data::UserData(1, "Player1", 2, 1, string.Empty);
			return player;
		}

		public void Load()
		{
		    SaveInfo saveInfo = SaveManager.Load<SaveInfo>(this);
			// SetPlayer must run before Save, because GetSaveable takes the id from this player.
			userDataManager.SetPlayer(getPlayer());
			recordsManager.Load();
			topManager = new TopManager(SaveManager.RecordsServer.getAllRecords(),
			    SaveManager.RecordsServer.getUserRecords(SaveManager.CurrentProfile.ID));

			Debug.Log("Local Manager : CorInit : User id : " + getPlayer().GetId());
			Save();
		}

		public void Save()
		{
			recordsManager.Save();

			// Records are saved first in every case; only the SaveInfo write depends on the id.
			// With the fixed player the id is 1, so the save goes through.
			var info = GetSaveable();
		    if (info.id != 0 && info.id > 0)
			    SaveManager.Save(this);
			else
				Debug.LogError("Network Manager : Save : ID is null or negative, save not complete");
		}
		
		public string GetSaveKey()
		{
		    return "LOCAL_DATA_MANAGER";
		}
		
		public bool PlayerInitialized() { return playerInitialized; }

		public void WriteRecord(long user, string user_name, int location, int count)
		{
			Debug.Log("Local Data Manager : WriteRecord");

		    // Only location and count reach the records manager; user and user_name are not stored
		    // here.
		    recordsManager.AddRecord(location, count);
		}

		public void WriteUser(long user_id, string uname, int level, int avatar)
		{
			Debug.Log("Local Manager : WriteUser");
			MessageSender.SendPlayerWrittenMessage(1);
		}
		
		#region ISaveable implementation
		
		public SaveInfo GetSaveable()
		{
			if (userDataManager != null)
				return new SaveInfo()
				{
					id = userDataManager.GetPlayerId(),
					saveTime = DateTime.Now
				};
			else
			{
				Debug.LogError("user data manager is null");
			    return null;
			}
		}

		#endregion
	}
}
