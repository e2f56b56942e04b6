using System;

namespace SaveSystem
{
    /// <summary>
    /// One player's saved data: its id and name, the objects saved under their keys and the plain values.
    /// </summary>
    public abstract class Profile : SaveStorage
    {
        protected int id;
        protected String name;

        public int ID { get { return id; } }
        public String Name { get { return name; } }

        public abstract void rename(String newName);
        public abstract void SaveData<T>(ISaveable<T> saveable);
        public abstract T LoadData<T>(ISaveable<T> saveable);
        public abstract T LoadData<T>(String key);

        /// <summary>
        /// Writes what was saved to the backend's storage.
        /// </summary>
        public virtual void SaveOneFile()
        {
            UnityEngine.PlayerPrefs.Save();
        }
    }
}
