/*
 * Static helpers that keep XML-serialized objects in PlayerPrefs under the key prefics + "_" +
 * key. Profiles pass their id as prefics and settings pass -1, so separate owners use separate
 * keys. A missing or empty entry loads as default(T).
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace SaveSystem.PPrefs
{
    public class DataSerialiazer
    {
        public DataSerialiazer() { }


        public static void SaveData<T>(ISaveable<T> saveable, int prefics)
        {
            // For example, a prefics of 3 and a save key of "stats" give the key "3_stats"; a
            // prefics of -1 gives "-1_stats".
            String key = prefics + "_" + saveable.GetSaveKey();

            var builder = new System.Text.StringBuilder();
            var writer = new System.IO.StringWriter(builder);
            var serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(writer, saveable.GetSaveable());
            writer.Close();
            // SetString changes the value in memory; PlayerPrefs writes to disk on
            // PlayerPrefs.Save or when the application quits.
            UnityEngine.PlayerPrefs.SetString(key, builder.ToString());
        }



        public static T LoadData<T>(ISaveable<T> saveable, int prefics)
        {
                String key = prefics + "_" + saveable.GetSaveKey();
                if (!UnityEngine.PlayerPrefs.HasKey(key)) return default(T);
                String xmlText = UnityEngine.PlayerPrefs.GetString(key);
           
                if (!String.IsNullOrEmpty(xmlText))
                {
                    TextReader textReader = new System.IO.StringReader(xmlText);
                    var deserializer = new XmlSerializer(typeof(T));
                    T res = (T)deserializer.Deserialize(textReader);
                    return res;
                }
            return default(T);
        }

        /// <summary>
        /// Same rules as the overload above, but takes the key directly; it also logs the key and
        /// the stored XML before deserializing.
        /// </summary>
        public static T LoadData<T>(String key, int prefics)
        {
            key = prefics + "_" + key;

            if (UnityEngine.PlayerPrefs.HasKey(key) && !String.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(key)))
            {
                UnityEngine.Debug.Log(key + " : " + UnityEngine.PlayerPrefs.GetString(key));
                TextReader reader = new StringReader(UnityEngine.PlayerPrefs.GetString(key));
                var serializer = new XmlSerializer(typeof(T));
                T res = (T)serializer.Deserialize(reader);
                return res;
            }

            return default(T);
        }
    }
}
