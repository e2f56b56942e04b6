/*
 * Wraps a list of record entries in one serializable object.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Veltafen.Data
{
    [System.Serializable()]
    public class SaveRecordData 
    {
        public List<RecordData> listRecords;
    }
}
