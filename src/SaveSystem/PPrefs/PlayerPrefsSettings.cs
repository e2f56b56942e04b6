/*
 * Keeps the settings data in PlayerPrefs. The FIRST_START key marks that data already exists. On
 * the first run, profile 0 is added and created as "default", and the settings are saved under
 * prefix -1. On later runs, the settings are loaded from that key.
 */
using System;
using System.Xml.Serialization;

namespace SaveSystem.PPrefs
{
    public class PlayerPrefsSettings : Settings
    {
        public PlayerPrefsSettings()
        {
            UnityEngine.Debug.Log(dataManager.data);
            loadSettings();
            UnityEngine.Debug.Log(dataManager.data);
        
        }

        /// <summary>
        /// True once any run has set FIRST_START; the value stored in it is never read.
        /// </summary>
        private Boolean CheckData
        {
            get
            {
                return UnityEngine.PlayerPrefs.HasKey("FIRST_START");
            }
        }


        private void loadSettings()
        {

            if (!CheckData)
            {
                UnityEngine.PlayerPrefs.SetInt("FIRST_START", 0);
                firstStart = true;
                // Profile 0 is added to the list before the profile is created and the settings
                // are saved, so the saved list contains it.
                dataManager.data.profiles.Add(0);
                PlayerPrefsProfile.createProfile(0, "default");

                SaveSettings();
            }
            else
            {
                // If the settings key is missing or empty, LoadData returns null here.
                dataManager.data = DataSerialiazer.LoadData<SettingsDataManager.SaveData>(dataManager, -1);

            }
        }


        protected override void SaveSettings()
        {
            DataSerialiazer.SaveData<SettingsDataManager.SaveData>(dataManager, -1);
        }

    }
}
