/*
 * Serializable save containers, where a list holds one entry per achievement, each pairing an id
 * string with an integer rank.
 */
using System;
using System.Collections.Generic;

namespace Veltafen.Achievments
{
    [Serializable]
    public class AchievmentSaveInfo
    {
        public string id; 
        public int rank; 
    }

    [Serializable]
    public class AchievmentSaveData
    {
        public List<AchievmentSaveInfo> saveList;
    }
}
