/*
 * Keeps the journal: one entry per quest id, each holding the record ids added so far in insertion
 * order. AddEntryRecord appends to an existing entry or creates one, then saves at once. Load
 * rebuilds the list from the saved data. MSJournalEntry turns its ids into resource data when the
 * detail view asks for images and text.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.MS
{
    public class MSJournalManager : ISaveableObject, ISaveable<MSJournalManager.SaveData>
    {
        //save records
        List<MSJournalEntry> entries;

        public MSJournalManager()
        {
            entries = new List<MSJournalEntry>();
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller appear in the journal
        /// and in the next save.
        /// </summary>
        public List<MSJournalEntry> GetEntries()
        {
            return entries;
        }

        /// <summary>
        /// A linear search that returns the first entry with that id, or null when there is none.
        /// </summary>
        public MSJournalEntry GetEntry(string msid)
        {
            foreach (var ent in entries)
            {
                if (ent.GetMSId() == msid)
                {
                    return ent;
                }
            }
            return null;
        }

        public bool ContainsEntry(string msid)
        {
            foreach (var ent in entries)
            {
                if (ent.GetMSId() == msid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Record ids are not de-duplicated: adding MS001_REC_1 twice stores it twice, and the
        /// detail view shows it as two pages. ContainsEntry and GetEntry each scan the list, so
        /// every call makes two passes.
        /// </summary>
        public void AddEntryRecord(string msid, string recid)
        {
            if (ContainsEntry(msid))
            {
                GetEntry(msid).AddRecord(recid);
            }
            else
            {
                entries.Add(new MSJournalEntry(msid, recid));
            }
            // Each call writes the whole journal through SaveManager, so a three-panel chain saves
            // three times.
            Save();
        }

        /// <summary>
        /// Clears memory only. The saved journal stays as it was until the next Save or
        /// AddEntryRecord overwrites it.
        /// </summary>
        public void Reset()
        {
            entries = new List<MSJournalEntry>();
        }

        #region ISaveable implementation

        public class SaveInfo
        {
            public string msId;
            public List<string> recs;
        }

        public class SaveData
        {
            public List<SaveInfo> infos;
        }
        
        public SaveData GetSaveable()
        {
            List<SaveInfo> infos = new List<SaveInfo>();
            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    // recs is the entry's own list object, not a copy, so the save data and the
                    // live entry share it.
                    infos.Add(new SaveInfo
                    {
                        msId = entry.GetMSId(),
                        recs = entry.GetRecords()
                    });
                }
            }

            return new SaveData()
            {
                infos = infos
            };
        }
        
        public void Save()
        {
            SaveManager.Save<SaveData>(this);
        }
        
        public void Load()
        {
            SaveData data = SaveManager.Load<SaveData>(this);
            entries = new List<MSJournalEntry>();
            // A missing save, or a save without infos, gives an empty journal. Entries whose recs
            // are null are kept and count as having zero records.
            if (data != null && data.infos != null)
            {
                foreach (var info in data.infos)
                {
                    entries.Add(new MSJournalEntry(info.msId, info.recs));
                }
            }
        }
        
        public string GetSaveKey()
        {
            return "MS_JOURNAL_MANAGER";
        }
        #endregion
    }

    public class MSJournalEntry
    {
        string msId;
        List<string> recIds;

        public MSJournalEntry(string msId)
        {
            this.msId = msId;
            recIds = new List<string>();
        }

        public MSJournalEntry(string msId, string recId)
        {
            this.msId = msId;
            recIds = new List<string>() { recId };
        }

        /// <summary>
        /// Keeps the given list itself, so the caller and this entry share it.
        /// </summary>
        public MSJournalEntry(string msId, List<string> recIds)
        {
            this.msId = msId;
            this.recIds = recIds;
        }
        
        public void AddRecord(string recid)
        {
            // An entry loaded with a null list gets one created here on its first add.
            if (recIds == null)
            {
                recIds = new List<string>();
            }
            recIds.Add(recid);
        }

        public List<string> GetRecords()
        {
            return recIds;
        }

        public string GetMSId()
        {
            return msId;
        }

        public MSJournalEntryData GetEntryData()
        {
            return Res.GetMSJournalResourceManager().GetEntry(msId);
        }

        public MSRecordData GetRecordData(string recId)
        {
            // Looks the entry up in the resource manager on every call, then finds the record by
            // id within it.
            return Res.GetMSJournalResourceManager().GetEntry(msId).GetRecord(recId);
        }

        public List<MSRecordData> GetRecordDatas()
        {
            List<MSRecordData> recs = new List<MSRecordData>();
            var entryData = GetEntryData();
            foreach (string recId in recIds)
            {
                recs.Add(entryData.GetRecord(recId));
            }
            return recs;
        }

        public int GetRecordsCount()
        {
            if (recIds == null)
            {
                return 0;
            }
            return recIds.Count;
        }
    }
}
