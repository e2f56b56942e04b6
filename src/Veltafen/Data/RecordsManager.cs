/*
 * Keeps the player's per-location records and persists them under "PLAYER_RECORDS_KEY". Load
 * appends the saved records. If none exist after that, it seeds one zero-count record for each
 * known location under the current profile and saves straight away. GetSaveable copies each record
 * into a new list for SaveManager. Lookups scan by location id, and AddRecord only ever raises a
 * count.
 */
using VeltaFenDataResources = Veltafen.DataResources;

namespace Veltafen.Data
{
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;

    public class RecordsManager : ISaveableObject, ISaveable<SaveRecordData>
    {
        protected List<RecordData> records;

        public RecordsManager()
        {
            records = new List<RecordData>();
        }

        /// <summary>
        /// If SaveManager returns null, the list keeps whatever it held and no seeding happens.
        /// </summary>
        public void Load()
        {
            SaveRecordData saveData =
                SaveManager.Load<SaveRecordData>(this);

            if (saveData != null)
            {
                foreach (RecordData rd in saveData.listRecords)
                {
                    records.Add(rd);
                }

                // Seeding gives every location from the location manager a record with avatar 0
                // and count 0. Saving right away means the next Load finds these records instead
                // of seeding again.
                if (records.Count == 0)
                {
                    Debug.Log("Create RecordsManager");
                    records = new List<RecordData>();

                    foreach (VeltaFenDataResources.Location location in Veltafen.DataResources.Res.GetLocationManager().GetLocations())
                    {
                        records.Add(
                            new RecordData(SaveManager.CurrentProfile.ID, SaveManager.CurrentProfile.Name, location.GetId(), 0, 0));
                    }
                    Debug.Log(records[0].GetLocationId());
                    Save();
                }
            }
        }

        public void Save()
        {
            SaveManager.Save<SaveRecordData>(this);
        }

        public string GetSaveKey()
        {
            return "PLAYER_RECORDS_KEY";
        }

        /// <summary>
        /// Builds new RecordData objects instead of handing out the live ones, so the save data
        /// does not share objects with the manager.
        /// </summary>
        public SaveRecordData GetSaveable()
        {
            SaveRecordData saveData = new SaveRecordData();
            List<RecordData> recs = new List<RecordData>();

            foreach (RecordData p in records)
            {
                recs.Add(new RecordData()
                {
                    userId = p.GetUserId(),
                    locationId = p.GetLocationId(),
                    userName = p.GetUserName(),
                    userAvatar = p.GetUserAvatar(),
                    count = p.GetCount()
                });
            }

            saveData.listRecords = recs;

            return saveData;
        }

        public List<RecordData> GetRecords()
        {
            return records;
        }

        public List<RecordData> GetRecords(int locationId)
        {
            return records.Where(r => r.GetLocationId() == locationId).ToList();
        }

        /// <summary>
        /// Returns the first record for the location, or null; later duplicates added through
        /// AddRecords are never returned here.
        /// </summary>
        public RecordData GetRecords1(int locationId)
        {
			foreach (RecordData r in records) {
				if (r.GetLocationId () == locationId) {
					return r;
				}
			}

            return null;
        }

        /// <summary>
        /// Updates every record for the location whose count is lower. With count 30, records
        /// holding 10 and 40 become 30 and 40. No record is created when the location has none.
        /// </summary>
        public void AddRecord(int locationID, int count)
        {
            foreach (RecordData record in records)
            {
                if (record.GetLocationId() == locationID && (count > record.GetCount()))
                {
                    record.SetCount(count);
                }
            }
        }


		/// <summary>
		/// Appends without checking for duplicates.
		/// </summary>
		public void AddRecords(List<RecordData> recs)
		{
			records.AddRange (recs);
		}
      
    }
}
