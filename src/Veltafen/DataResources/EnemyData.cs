/*
 * Holds one enemy's record: its id, localization keys, odds, level gate, rewards and asset paths,
 * with its places per room and game mode kept in the paths list of PlacedNpc. The name,
 * description and database texts go through Localization.GetText, which loads the text table on
 * first use and gives back the key itself when it has no text. The texture and prefab getters call
 * Resources.Load on each call and keep nothing, so each call does a fresh load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// An enemy of Data/npc: where it stands in each room and mode (its paths), what kills it, its chance and
	/// the level it needs, its reward and its pictures.
	/// </summary>
	public class EnemyData : PlacedNpc<EnemyData.EnemyPath>
	{
		/// <summary>
		/// Adds nothing to NpcPath; it only gives PlacedNpc a path type of the enemy's own.
		/// </summary>
		public class EnemyPath : NpcPath { }

		private string id;
		private string nameId;
		private int prob;
		private EnemyEffect effect;
		private string weaponId;
		private int minPlayerLevel;
		private List<Reward> rewards;
		private string descriptionId;
		private string panelTexture;
		private string planIconPath;
		private int tag;
		private string roomNameTexture;
		private string dbTextId;
		private string infoTexture;
		private string listIconPath;

		public EnemyData(string id, string nameId, int prob, EnemyEffect effect, string weaponId, int minPlayerLevel, List<Reward> rewards,
		                 string mapIconPath, List<EnemyPath> paths, string descriptionId, string panelTexture, string planIconPath, int tag,
		                 string roomNameTexture, string killTextId, string dbTextId, string infoTexture, string listIconPath)
		{
			this.id = id;
			this.nameId = nameId;
			this.prob = prob;
			this.effect = effect;
			this.weaponId = weaponId;
			this.minPlayerLevel = minPlayerLevel;
			this.rewards = rewards;
			// This fills the protected list of PlacedNpc, which does not set it itself; a null
			// list here would make every place lookup and GetEnemyLocations throw.
			this.paths = paths;
			this.descriptionId = descriptionId;
			this.panelTexture = panelTexture;
			this.planIconPath = planIconPath;
			this.tag = tag;
			this.roomNameTexture = roomNameTexture;
			this.dbTextId = dbTextId;
			this.infoTexture = infoTexture;
			this.listIconPath = listIconPath;
		}

		public override string GetId()
		{
			return id;
		}

		public override string GetName()
		{
			// A key with no text comes back as the key itself, so a missing entry shows the raw
			// nameId rather than failing.
			return Localization.GetText(nameId);
		}

		public string GetDescription()
		{
			return Localization.GetText(descriptionId);
		}

		public string GetDbText()
		{
			return Localization.GetText(dbTextId);
		}

		/// <summary>The chance, in percent, that the enemy appears.</summary>
		public int GetProb()
		{
			return prob;
		}

		public EnemyEffect GetEffect()
		{
			return effect;
		}

		public string GetWeaponId()
		{
			return weaponId;
		}

		public int GetMinPlayerLevel()
		{
			return minPlayerLevel;
		}

		public List<Reward> GetRewards()
		{
			return rewards;
		}

		public int GetTag()
		{
			return tag;
		}

		public Texture2D GetPanelTexture()
		{
			// Resources.Load gives null when no asset of that type is at the path, and the cast
			// keeps the null, so callers must check it.
			return (Texture2D)Resources.Load(panelTexture, typeof(Texture2D));
		}

		public Texture2D GetRoomNameTexture()
		{
			return (Texture2D)Resources.Load(roomNameTexture, typeof(Texture2D));
		}

		public Texture2D GetInfoTexture()
		{
			return (Texture2D)Resources.Load(infoTexture, typeof(Texture2D));
		}

		public GameObject GetPlanIconPrefab()
		{
			// Loaded again on each call, like the textures above.
			return (GameObject)Resources.Load(planIconPath, typeof(GameObject));
		}

		public GameObject GetListIconPrefab()
		{
			return (GameObject)Resources.Load(listIconPath, typeof(GameObject));
		}

		/// <summary>The rooms the enemy has a place in.</summary>
		public List<int> GetEnemyLocations()
		{
			// One room id per path, in path order, so an enemy with places in room 3 for two game
			// modes yields [3, 3].
			return paths.ConvertAll(p => p.RoomId);
		}
	}
}
