/*
 * Builds the standalone save layout under ConstHelper.winLocation. FileWindowsHelper turns profile
 * ids into folder and .dat file paths and creates or deletes them. XmlWindowsHelper creates, loads
 * and edits the settings XML, whose profiles node holds a current attribute and one profile
 * element per id. Every path is built from winLocation each time it is asked for, so changing that
 * field moves every later path at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SaveSystem.IO
{
    /// <summary>
    /// Where the standalone build keeps its saves: a folder for the game under the user's
    /// application data (the roaming one on old systems, the local one on newer).
    /// </summary>
    public static class ConstHelper
    {
        public static readonly string winXPLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Veltafen");
        public static readonly string winVistaLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Veltafen");
        /// <summary>
        /// Not readonly, so it can be switched to winXPLocation. Every helper below reads it when
        /// called.
        /// </summary>
        public static string winLocation = winVistaLocation;
    }

    /// <summary>
    /// The files of the saves: settings.xml, and one folder per profile holding its data file.
    /// </summary>
    public static class FileWindowsHelper
    {
        public static string getSettingsPath()
        {
            return Path.Combine(ConstHelper.winLocation, "settings.xml");
        }

        public static string getProfileDirPath(int id)
        {
            // Profile 3's folder is winLocation/profile3.
            return Path.Combine(ConstHelper.winLocation, "profile" + id);
        }

        public static string getFilePath(string dir, string name)
        {
            // getFilePath(dir, "data") gives dir/data.dat, and hasFile checks that same path.
            return Path.Combine(dir, name + ".dat");
        }

        public static void createProfilePath(int id)
        {
            Directory.CreateDirectory(getProfileDirPath(id));
        }

        public static bool hasFile(string dir, string name)
        {
            return File.Exists(getFilePath(dir, name));
        }

        public static bool checkData()
        {
            return File.Exists(getSettingsPath());
        }

        public static void clearDirectory()
        {
            if (Directory.Exists(ConstHelper.winLocation))
            {
                // The recursive delete followed by CreateDirectory leaves an empty save folder,
                // without settings.xml or any profile folder.
                Directory.Delete(ConstHelper.winLocation, true);
            }
            Directory.CreateDirectory(ConstHelper.winLocation);
        }

        public static void deleteDirectory(int id)
        {
            if (Directory.Exists(getProfileDirPath(id)))
            {
                Directory.Delete(getProfileDirPath(id), true);
            }
        }
    }

    /// <summary>
    /// The settings file: &lt;settings&gt;&lt;profiles current="0"&gt;&lt;profile id="0"/&gt;...
    /// </summary>
    public static class XmlWindowsHelper
    {
        public static XmlDocument createSettings(string settingsKey, string profilesKey)
        {
            XmlDocument doc = new XmlDocument();
            // The new settings list a single profile with id 0, which is also the current one.
            doc.LoadXml("<" + settingsKey + "><" + profilesKey + " current=\"0\"><profile id=\"0\"/></" + profilesKey + "></" + settingsKey + ">");
            return doc;
        }

        public static XmlDocument LoadSettings(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        public static XmlNode getNode(XmlDocument doc, string key)
        {
            // Returns the first element with that tag anywhere in the document, or null when there
            // is none.
            return doc.GetElementsByTagName(key)[0];
        }

        public static List<int> getProfileList(XmlNode profilesNode)
        {
            List<int> ids = new List<int>();
            foreach (XmlNode node in profilesNode.ChildNodes)
            {
                if (node.Name == "profile")
                {
                    // Int32.Parse throws on an id that is not a number.
                    ids.Add(Int32.Parse(node.Attributes["id"].Value));
                }
            }
            return ids;
        }

        public static void setCurrent(XmlNode profilesNode, int id)
        {
            profilesNode.Attributes["current"].Value = id.ToString();
        }

        public static int addProfile(XmlNode profilesNode)
        {
            // The new id is one more than the largest existing id, or 0 when there is none. Ids 0,
            // 1 and 4 give 5.
            int newID = 0;
            foreach (int id in getProfileList(profilesNode))
            {
                newID = Math.Max(newID, id + 1);
            }
            XmlElement profile = profilesNode.OwnerDocument.CreateElement("profile");
            profile.SetAttribute("id", newID.ToString());
            profilesNode.AppendChild(profile);
            return newID;
        }

        public static void deleteProfile(XmlNode profilesNode, int id)
        {
            foreach (XmlNode node in profilesNode.ChildNodes)
            {
                if (node.Name == "profile" && node.Attributes["id"].Value == id.ToString())
                {
                    profilesNode.RemoveChild(node);
                    // Only the first matching profile element is removed. Returning right after
                    // RemoveChild also keeps the loop from going on over a child list that has
                    // just changed.
                    return;
                }
            }
        }
    }
}
