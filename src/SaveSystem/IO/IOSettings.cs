/*
 * Keeps the profile list and the current profile id in an XML document on disk. The constructor
 * picks the Windows data location, then loads the document or creates it on first start. It then
 * finds the settings and profiles nodes and copies the profile ids and the "current" attribute
 * into dataManager.data. Adding, deleting or switching a profile saves the whole document right
 * away.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace SaveSystem.IO
{
    class IOSettings : Settings
    {
        private const string settingsNodeKey = "settings";
        private const string profilesNodeKey = "profiles";

        private XmlDocument settingsDoc;
        private string settingsPath;

        private XmlNode profilesNode;
        private XmlNode settingsNode;


        public IOSettings()
        {
            //Check OS
            if (Directory.Exists(Environment.GetEnvironmentVariable("USERPROFILE") + @"\Application Data\"))
            {
                // Yep, it's XP:
                ConstHelper.winLocation = ConstHelper.winXPLocation;
            }
            else
            {
                // Or Vista way:
                ConstHelper.winLocation = ConstHelper.winVistaLocation;
            }


            //Load!!!

            settingsPath = FileWindowsHelper.getSettingsPath();
            // The order matters: parseSettings needs the document that loadSettings loads, and the
            // lines after it need profilesNode.
            loadSettings();
            parseSettings();
            dataManager.data.profiles = XmlWindowsHelper.getProfileList(profilesNode);
            // The profiles node must carry a "current" attribute holding an integer, or this parse
            // throws.
            dataManager.data.currentID = Int32.Parse(profilesNode.Attributes["current"].Value);
        }


        /// <summary>
        /// Updates the in-memory id and the XML attribute, then saves the document.
        /// </summary>
        public override void setCurrent(int ID)
        {
            dataManager.data.currentID = ID;
            UnityEngine.Debug.Log(ID);
            XmlWindowsHelper.setCurrent(profilesNode, ID);
            settingsDoc.Save(settingsPath);
        }

        /// <summary>
        /// The helper chooses the new id and adds it to the XML; the document is saved before the
        /// id joins the in-memory list.
        /// </summary>
        public override int addProfile()
        {
            int newID = XmlWindowsHelper.addProfile(profilesNode);
            settingsDoc.Save(settingsPath);
            dataManager.data.profiles.Add(newID);
            return newID;
        }

        /// <summary>
        /// Removes the id from the XML and the list and deletes the profile's directory before
        /// saving the document.
        /// </summary>
        public override void deleteProfile(int ID)
        {
            XmlWindowsHelper.deleteProfile(profilesNode, ID);
            dataManager.data.profiles.Remove(ID);
            FileWindowsHelper.deleteDirectory(ID);
            settingsDoc.Save(settingsPath);
        }

        protected override void SaveSettings()
        {
            settingsDoc.Save(settingsPath);
        }

        private void loadSettings()
        {
            // With no existing data, the directory is cleared and a new settings document is
            // created and saved. Profile 0, "default", is then created; its constructor writes its
            // own file because the name is not empty.
            if (!FileWindowsHelper.checkData())
            {
                firstStart = true;

                FileWindowsHelper.clearDirectory();
                settingsDoc = XmlWindowsHelper.createSettings(settingsNodeKey, profilesNodeKey);
                settingsDoc.Save(settingsPath);
                IOProfile.createProfile(0, "default");
            }

            else 
                settingsDoc = XmlWindowsHelper.LoadSettings(settingsPath);
        }

        private void parseSettings()
        {
            settingsNode = XmlWindowsHelper.getNode(settingsDoc, settingsNodeKey);
            profilesNode = XmlWindowsHelper.getNode(settingsDoc, profilesNodeKey);
        }
    }
}
