using System;
using System.Collections.Generic;
using SaveSystem;
using SaveSystem.IO;
using SaveSystem.PPrefs;
using Veltafen.Data;

/// <summary>
/// The game's saves: the current profile keeps every saved object and value. The standalone build
/// keeps its profiles in files (SaveSystem.IO), every other build in PlayerPrefs (SaveSystem.PPrefs).
/// </summary>
public static class SaveManager
{
	private static SaveSystem.Settings settings;
	private static Dictionary<int, Profile> profiles;
	private static RecordsServer recordsServer = new RecordsServer();

	private static void Init()
	{
		if (settings != null)
		{
			return;
		}
		settings = CrSettings.EnableStandaloneBuild ? (SaveSystem.Settings)new IOSettings() : new PlayerPrefsSettings();
		profiles = new Dictionary<int, Profile>();
		foreach (int id in settings.Profiles)
		{
			profiles[id] = CrSettings.EnableStandaloneBuild ? IOProfile.loadProfile(id) : PlayerPrefsProfile.loadProfile(id);
		}
	}

	public static Profile CurrentProfile
	{
		get
		{
			Init();
			Profile profile;
			return profiles.TryGetValue(settings.CurrentID, out profile) ? profile : null;
		}
	}

	public static Dictionary<int, Profile> ProfileList
	{
		get
		{
			Init();
			return profiles;
		}
	}

	public static bool FirstStart
	{
		get
		{
			Init();
			return settings.FirstStart;
		}
	}

	public static RecordsServer RecordsServer { get { return recordsServer; } }

	public static void Save<T>(ISaveable<T> saveable)
	{
		CurrentProfile.SaveData<T>(saveable);
	}

	public static T Load<T>(ISaveable<T> saveable)
	{
		return CurrentProfile.LoadData<T>(saveable);
	}

	public static void SaveAll()
	{
		CurrentProfile.SaveOneFile();
	}

	public static int GetInt(string key, int defValue = 0)
	{
		return CurrentProfile.GetValue(key, defValue);
	}

	public static void SetInt(string key, int value)
	{
		CurrentProfile.SetValue(key, value);
	}

	public static string GetString(string key, string defValue)
	{
		return CurrentProfile.GetValue(key, defValue);
	}

	public static bool HasKey(string key)
	{
		return CurrentProfile.HasValue(key);
	}

	/// <summary>
	/// With saveNow the profile is written at once, not only at the next SaveAll.
	/// </summary>
	public static void SetString(string key, string value, bool saveNow)
	{
		CurrentProfile.SetValue(key, value);
		if (saveNow)
		{
			SaveAll();
		}
	}

	public static void renameProfile(int id, string name)
	{
		ProfileList[id].rename(name);
		SaveAll();
	}
}

/// <summary>
/// The room records of every profile on this machine, as the offline tops read them.
/// </summary>
public class RecordsServer
{
	private const string RECORDS_KEY = "PLAYER_RECORDS_KEY";

	/// <summary>
	/// Every profile's records, each with its place among all profiles' records for that room.
	/// </summary>
	public List<TopData> getAllRecords()
	{
		List<RecordData> records = new List<RecordData>();
		foreach (Profile profile in SaveManager.ProfileList.Values)
		{
			SaveRecordData data = profile.LoadData<SaveRecordData>(RECORDS_KEY);
			if (data != null && data.listRecords != null)
			{
				records.AddRange(data.listRecords);
			}
		}
		List<TopData> tops = new List<TopData>();
		foreach (RecordData r in records)
		{
			int position = 1 + records.FindAll(o => o.GetLocationId() == r.GetLocationId() && o.GetCount() > r.GetCount()).Count;
			tops.Add(new TopData(r.GetUserId(), r.GetLocationId(), r.GetUserName(), 0, r.GetUserAvatar(), r.GetCount(), position));
		}
		return tops;
	}

	public List<TopData> getUserRecords(long userId)
	{
		return getAllRecords().FindAll(t => t.GetUserId() == userId);
	}
}
