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
	}

	/// <summary>
	/// An NPC with a place (prefab and position) in each room and game mode it appears in.
	/// </summary>
	public abstract class PlacedNpc<TPath> : BaseNpc where TPath : NpcPath
	{
		protected List<TPath> paths;

		private TPath Find(int roomId, GameMode mode)
		{
			return paths.Find(path => path.RoomId == roomId && path.GameMode == mode);
		}

		/// <summary>The prefab of its first place.</summary>
		public override GameObject GetGamePrefab()
		{
			return paths.Count == 0 ? null : (GameObject)Resources.Load(paths[0].PrefabPath, typeof(GameObject));
		}

		/// <summary>Null when the NPC has no place in that room and mode.</summary>
		public GameObject GetGamePrefab(int roomId, GameMode mode)
		{
			TPath path = Find(roomId, mode);
			return path == null ? null : (GameObject)Resources.Load(path.PrefabPath, typeof(GameObject));
		}

		public Vector3 GetPosition(int roomId, GameMode mode)
		{
			TPath path = Find(roomId, mode);
			return path == null ? Vector3.zero : path.Position;
		}
	}
}
