/*
 * A profile stored directly in PlayerPrefs, with every key prefixed by the profile id and an
 * underscore so each profile keeps its own keys. Numbers use the typed PlayerPrefs getters and
 * setters, and objects go through DataSerialiazer with the same prefix. Every change is made in
 * PlayerPrefs at once, with no separate save step.
 */
using System;
using System.Text;

namespace SaveSystem.PPrefs
{
    class PlayerPrefsProfile : Profile
    {

        /// <summary>
        /// A non-empty name marks a new profile and is stored under SET_PLAYER_NAME. An empty name
        /// marks a load and reads the stored name, falling back to "default".
        /// </summary>
        private PlayerPrefsProfile(int id, String player_name)
        {
            this.id = id;
            if (player_name != String.Empty)
                SetValue("SET_PLAYER_NAME", player_name);
            else
                player_name = GetValue("SET_PLAYER_NAME", "default");
            this.name = player_name;
        }

        public static PlayerPrefsProfile createProfile(int id, String player_name)
        {
            return new PlayerPrefsProfile(id, player_name);
        }

        public static PlayerPrefsProfile loadProfile(int id)
        {
            return new PlayerPrefsProfile(id, String.Empty);
        }



        /// <summary>
        /// Stores the new name under the same key the constructor reads.
        /// </summary>
        public override void rename(String newName)
        {
            SetValue("SET_PLAYER_NAME", newName);
            name = newName;
        }



       public override void SaveData<T>(ISaveable<T> saveable)
        {
            DataSerialiazer.SaveData<T>(saveable, this.id);
        }



        public override T LoadData<T>(ISaveable<T> saveable)
        {
            return DataSerialiazer.LoadData<T>(saveable, this.id);
        }

        public override T LoadData<T>(String key)
        {
            return DataSerialiazer.LoadData<T>(key, this.id);
        }




        /// <summary>
        /// An absent key returns defValue without storing it.
        /// </summary>
        public override String GetValue(String key, String defValue)
        {
            return UnityEngine.PlayerPrefs.GetString(id + "_" + key, defValue);
        }

        public override int GetValue(String key, int defValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(id + "_" + key, defValue);
        }

        public override float GetValue(String key, float defValue)
        {
            return UnityEngine.PlayerPrefs.GetFloat(id + "_" + key, defValue);
        }

        public override void SetValue(String key, float data)
        {
            UnityEngine.PlayerPrefs.SetFloat(id + "_" + key, data);
        }

        public override void SetValue(String key, int data)
        {
            UnityEngine.PlayerPrefs.SetInt(id + "_" + key, data);
        }

        public override void SetValue(String key, String data)
        {
            UnityEngine.PlayerPrefs.SetString(id + "_" + key, data);
        }

        /// <summary>
        /// For example, a key of "name" on profile 2 is checked as "2_name".
        /// </summary>
        public override Boolean HasValue(String key)
        {
            return UnityEngine.PlayerPrefs.HasKey(id + "_" + key);
        }

        public override void DeleteValue(string key)
        {
            UnityEngine.PlayerPrefs.DeleteKey(id + "_" + key);
        }

    }
}
