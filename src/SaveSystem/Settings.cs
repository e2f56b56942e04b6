using System;
using System.Collections.Generic;
using System.Linq;

namespace SaveSystem
{
    /// <summary>
    /// The list of profiles and the current one, kept by a backend.
    /// </summary>
    public abstract class Settings
    {
        protected SettingsDataManager dataManager = new SettingsDataManager();
        protected Boolean firstStart;

        public Boolean FirstStart { get { return firstStart; } }
        public List<int> Profiles { get { return dataManager.data.profiles; } }
        public int CurrentID { get { return dataManager.data.currentID; } }

        public virtual void setCurrent(int ID)
        {
            dataManager.data.currentID = ID;
            SaveSettings();
        }

        public virtual int addProfile()
        {
            int newID = dataManager.data.profiles.Count == 0 ? 0 : dataManager.data.profiles.Max() + 1;
            dataManager.data.profiles.Add(newID);
            SaveSettings();
            return newID;
        }

        public virtual void deleteProfile(int ID)
        {
            dataManager.data.profiles.Remove(ID);
            SaveSettings();
        }

        protected abstract void SaveSettings();
    }

    /// <summary>
    /// The settings as they are saved: the profile ids and the current id.
    /// </summary>
    public class SettingsDataManager : ISaveable<SettingsDataManager.SaveData>
    {
        public class SaveData
        {
            public List<int> profiles = new List<int>();
            public int currentID;
        }

        public SaveData data = new SaveData();

        public SaveData GetSaveable()
        {
            return data;
        }

        public string GetSaveKey()
        {
            return "SETTINGS";
        }

        // The backend that owns this data writes and reads it (Settings.SaveSettings).
        public void Save() { }
        public void Load() { }
    }
}
