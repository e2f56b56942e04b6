using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// Where an NPC of Data/npc stands in one room and game mode, with the prefab it shows there.
	/// </summary>
	public class NpcPath
	{
		public int RoomId;
		public GameMode GameMode;
		public string PrefabPath;
		public Vector3 Position;

		private static NpcPath Find(IEnumerable<NpcPath> paths, int roomId, GameMode mode)
		{
			foreach (NpcPath path in paths)
			{
				if (path.RoomId == roomId && path.GameMode == mode)
				{
					return path;
				}
			}
			return null;
		}

		/// <summary>Null when the NPC has no place in that room and mode.</summary>
		public static GameObject GetPrefab(IEnumerable<NpcPath> paths, int roomId, GameMode mode)
		{
			NpcPath path = Find(paths, roomId, mode);
			return path == null ? null : (GameObject)Resources.Load(path.PrefabPath, typeof(GameObject));
		}

		public static Vector3 GetPosition(IEnumerable<NpcPath> paths, int roomId, GameMode mode)
		{
			NpcPath path = Find(paths, roomId, mode);
			return path == null ? Vector3.zero : path.Position;
		}
	}
}
