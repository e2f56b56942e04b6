/*
 * Serializable records pairing a string key with an integer count, gathered into one list for
 * saving.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Veltafen.Achievments {
	[System.Serializable]
	public class GameCounterSaveInfo {
		public string key;
		public int count;
	}
	
	[System.Serializable]
	public class GameCounterSaveData {
		public List<GameCounterSaveInfo> saveList;
	}
}
