/*
 * Keeps a profile's values in an in-memory dictionary of FileData, keyed by name. The whole
 * dictionary is written to a single binary file, named after the profile id, through
 * DataSerializer. Every value is held as text: objects as XML, and numbers as their ToString form.
 * SetValue, SaveData, rename and DeleteValue change only the dictionary; it reaches the disk only
 * when SaveOneFile is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace SaveSystem.IO
{
    public class IOProfile : Profile
    {
        private DataSerializer serializer;
        string mainPath;

        /// <summary>
        /// Filled from the profile file in the constructor; if no file exists yet, it starts empty.
        /// </summary>
        Dictionary<string, FileData> currentDataList;
        

        private IOProfile(int id, String name)
        {
            this.id = id;
            this.serializer = new DataSerializer();
            this.mainPath = FileWindowsHelper.getProfileDirPath(id);

            // HasData checks for a file named after the id in the profile directory, which is the
            // same file SaveOneFile writes.
            if(HasData(id.ToString()))
            {
                currentDataList = (Dictionary<string, FileData>)serializer.DeserializeObject(FileWindowsHelper.getFilePath(mainPath, id.ToString()));
            }
            else
            {
                currentDataList = new Dictionary<string, FileData>();
            }


            // A non-empty name marks a new profile, so the name is stored and the file written at
            // once. An empty name marks a load, which reads the stored name or falls back to
            // "default".
            if (name != String.Empty)
            {
                SetValue("name", name);
                SaveOneFile();
            }
            else
                name = GetValue("name", "default");

            this.name = name;
        }

        /// <summary>
        /// Creates the profile directory before the constructor, which may write the profile file
        /// into it.
        /// </summary>
        public static Profile createProfile(int id, String name)
        {
            FileWindowsHelper.createProfilePath(id);
            return new IOProfile(id, name);
        }

        public static Profile loadProfile(int id)
        {
            return new IOProfile(id, String.Empty);
        }

        /// <summary>
        /// The new name reaches the disk only on the next SaveOneFile.
        /// </summary>
        public override void rename(String newName)
        {
            SetValue("name", newName);
            name = newName;
        }



        public override T LoadData<T>(ISaveable<T> saveable)
        {
            return LoadData<T>(saveable.GetSaveKey());
        }




        /// <summary>
        /// Returns default(T) when the key is absent or its text is empty; otherwise it
        /// deserializes the stored XML as T.
        /// </summary>
        public override T LoadData<T>(string key)
        {

            if (!currentDataList.ContainsKey(key)) return default(T);

            String xmlText = currentDataList[key].data;
           
            if (!String.IsNullOrEmpty(xmlText))
            {

                    TextReader textReader = new System.IO.StringReader(xmlText);
                    var deserializer = new XmlSerializer(typeof(T));
                    T res = (T)deserializer.Deserialize(textReader);
                    return res;
            }

            return default(T);
        }

        public override void SaveOneFile()
        {
            serializer.SerializeObject(FileWindowsHelper.getFilePath(mainPath, id.ToString()), currentDataList);
        }

        public override void SaveData<T>(ISaveable<T> saveable)
        {
            // Serializes the object to an XML string. An existing entry has its data replaced in
            // place, so the same FileData object stays in the dictionary.
            var builder = new System.Text.StringBuilder();
            var writer = new System.IO.StringWriter(builder);
            var serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(writer, saveable.GetSaveable());
            writer.Close();

            String saveKey = saveable.GetSaveKey(); 
            String value = builder.ToString();
               
            if (!currentDataList.ContainsKey(saveKey))
            {
                currentDataList.Add(saveKey, new FileData(value));
            }
            else
            {
                currentDataList[saveKey].data = value;
            }
        }

        public Boolean HasData(String key)
        {
            return FileWindowsHelper.hasFile(mainPath, key);
        }




        /// <summary>
        /// Reading an absent key stores the default value, so a read can add an entry that a later
        /// SaveOneFile writes out.
        /// </summary>
        public override String GetValue(String key, String defValue)
        {
            if (!HasValue(key))
            {
                SetValue(key, defValue);
            }
            return currentDataList[key].data;
        }

        /// <summary>
        /// Numbers are converted with ToString and Parse under the current culture. Parse throws if
        /// the stored text is not a number of that type.
        /// </summary>
        public override int GetValue(String key, int defValue)
        {
            return Int32.Parse(GetValue(key, defValue.ToString()));
        }

        public override float GetValue(String key, float defValue)
        {
            return Single.Parse(GetValue(key, defValue.ToString()));
        }






        public override void SetValue(String key, String value)
        {
            if (!HasValue(key))
            {
                currentDataList.Add(key, new FileData(value));
            }
            else
            {
                currentDataList[key].data = value;
            }
        }

        public override void SetValue(String key, float value)
        {
            SetValue(key, value.ToString());
        }

        public override void SetValue(String key, int value)
        {
            SetValue(key, value.ToString());
        }



        public override Boolean HasValue(String key)
        {
          
            return currentDataList.ContainsKey(key);
        }

        /// <summary>
        /// Removing a key that is absent leaves the dictionary unchanged.
        /// </summary>
        public override void DeleteValue(String key)
        {
            currentDataList.Remove(key);
            
        }

    }
}
