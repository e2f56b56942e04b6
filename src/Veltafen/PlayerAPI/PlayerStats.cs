/*
 * Holds the player's core stats and announces each change as a PlayerStatsParam snapshot together
 * with the values before it. Every setter takes the old snapshot first, changes the field, then
 * sends both through Changed. An experience gain can raise the level several times, and each level
 * is sent before the experience change. PlayerStatsManager saves a full snapshot plus the
 * maximum-health addition and room counters. On load it pushes them back through PlayerStats.Set,
 * which splits the saved maximum into a base and an addition.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{
	/// <summary>
	/// A snapshot of the player's stats, sent with every change: the stat that changed and the values
	/// before it (OldParam, null when there is no earlier value to animate from).
	/// </summary>
	public class PlayerStatsParam
	{
		public StatsType StatsType { get; set; }
		public string Name { get; set; }
		public int Level { get; set; }
		public int Exp { get; set; }
		public int Silver { get; set; }
		public int Gold { get; set; }
		public int Health { get; set; }
		public int MaxHealth { get; set; }
		public int Avatar { get; set; }
		/// <summary>
		/// Changed sets this on the snapshot it sends; GetParam leaves it null.
		/// </summary>
		public PlayerStatsParam OldParam { get; set; }
	}

	/// <summary>
	/// The player's name, level, experience, money, health and avatar. Experience counts up over the
	/// whole game; the level follows it through the gameplay data's level table.
	/// </summary>
	public class PlayerStats
	{
		private string name;
		private int level;
		private int exp;
		private int silver;
		private int gold;
		private int health;
		private int maxHealth;
		/// <summary>
		/// This is extra maximum health on top of the base; GetMaxHealth returns the sum, for
		/// example 100 + 20 = 120.
		/// </summary>
		private int maxHealthAddition;
		private int avatar;
		private int roomEnterCount;
		private int roomEnterCountForBanner;
		/// <summary>
		/// This snapshot is taken in the constructor, while the addition and room counters are
		/// still 0, and ResetPlayer returns to it.
		/// </summary>
		private readonly PlayerStatsParam initial;

		public PlayerStats(string name, int level, int exp, int silver, int gold, int health, int maxHealth, int avatar)
		{
			this.name = name;
			this.level = level;
			this.exp = exp;
			this.silver = silver;
			this.gold = gold;
			this.health = health;
			this.maxHealth = maxHealth;
			this.avatar = avatar;
			initial = GetParam(StatsType.all);
		}

		public string GetName()
		{
			return name;
		}

		public int GetLevel()
		{
			return level;
		}

		public int GetExp()
		{
			return exp;
		}

		public int GetSilver()
		{
			return silver;
		}

		public int GetGold()
		{
			return gold;
		}

		public int GetHealth()
		{
			return health;
		}

		public int GetMaxHealth()
		{
			return maxHealth + maxHealthAddition;
		}

		public int GetMaxHealthAddition()
		{
			return maxHealthAddition;
		}

		public int GetAvatar()
		{
			return avatar;
		}

		public bool IsFullHealth()
		{
			return health >= GetMaxHealth();
		}

		public int GetRoomEnterCount()
		{
			return roomEnterCount;
		}

		/// <summary>
		/// This adds one per call; the overload that takes a count replaces the value.
		/// </summary>
		public void SetRoomEnterCount()
		{
			roomEnterCount++;
		}

		public void SetRoomEnterCount(int count)
		{
			roomEnterCount = count;
		}

		public int GetRoomEnterCountForBanner()
		{
			return roomEnterCountForBanner;
		}

		public void SetRoomEnterCountForBanner()
		{
			roomEnterCountForBanner++;
		}

		public PlayerStatsParam GetParam(StatsType type)
		{
			// A new object is built on each call, and its MaxHealth already includes the addition.
			return new PlayerStatsParam
			{
				StatsType = type, Name = name, Level = level, Exp = exp, Silver = silver, Gold = gold,
				Health = health, MaxHealth = GetMaxHealth(), Avatar = avatar
			};
		}

		private void Changed(StatsType type, PlayerStatsParam old)
		{
			PlayerStatsParam param = GetParam(type);
			param.OldParam = old;
			MessageSender.SendPlayerStatsChangedMessage(param);
		}

		public void SetName(string name)
		{
			// The old values are taken before the change so that listeners receive both sides.
			PlayerStatsParam old = GetParam(StatsType.name);
			this.name = name;
			Changed(StatsType.name, old);
		}

		public void SetAvatar(int avatar)
		{
			PlayerStatsParam old = GetParam(StatsType.avatar);
			this.avatar = avatar;
			Changed(StatsType.avatar, old);
		}

		/// <summary>
		/// With applyBonus the active bonuses' share is added first. Each level the new total reaches
		/// is announced on its own.
		/// </summary>
		public void AddExp(int count, bool applyBonus = false)
		{
			PlayerStatsParam oldExp = GetParam(StatsType.exp);
			// With applyBonus, the amount is routed through GamePlay's experience bonus before it
			// is added.
			exp += applyBonus ? GamePlay.GetExpBonusModifiedValue(count) : count;
			// The level is raised first, so the experience change is shown against the new level.
			GamePlayResourceManager rules = Res.GetGamePlayResourceManager();
			// A negative threshold for the next level ends the loop, so it marks the end of the
			// table. For example, at level 3 with thresholds of 400 for level 4 and 600 for level
			// 5, reaching 650 raises the level twice, each raise sent and counted. The loop then
			// stops when the threshold for level 6 is negative or above 650.
			while (rules.GetExpForLevel(level + 1) >= 0 && exp >= rules.GetExpForLevel(level + 1))
			{
				PlayerStatsParam old = GetParam(StatsType.level);
				level++;
				Changed(StatsType.level, old);
				Game.GetGameCountersManager().IncreaseCounter(Veltafen.Achievments.GameCountersManager.AC_PLAYER_LEVEL_N);
			}
			Changed(StatsType.exp, oldExp);
		}

		public void AddSilver(int count, bool applyBonus = false)
		{
			PlayerStatsParam old = GetParam(StatsType.silver);
			int added = applyBonus ? GamePlay.GetSilverBonusModifiedValue(count) : count;
			silver += added;
			Changed(StatsType.silver, old);
			// Only positive amounts feed the silver achievement counter, so spending does not
			// count.
			if (added > 0)
			{
				Game.GetGameCountersManager().IncreaseCounter(Veltafen.Achievments.GameCountersManager.AC_ADD_N_SILVER, added);
			}
		}

		public void SetSilver(int count)
		{
			// SetSilver replaces the value without touching the achievement counter.
			PlayerStatsParam old = GetParam(StatsType.silver);
			silver = count;
			Changed(StatsType.silver, old);
		}

		public void AddGold(int count, bool applyBonus = false)
		{
			PlayerStatsParam old = GetParam(StatsType.gold);
			gold += count;
			Changed(StatsType.gold, old);
		}

		/// <summary>
		/// Health stays between 0 and the maximum.
		/// </summary>
		public void AddHealth(int count)
		{
			PlayerStatsParam old = GetParam(StatsType.health);
			// For example, at 90 of 100, adding 30 gives 100 and the counter grows by 10; a loss
			// stops at 0.
			health = Mathf.Clamp(health + count, 0, GetMaxHealth());
			Changed(StatsType.health, old);
			if (health > old.Health)
			{
				Game.GetGameCountersManager().IncreaseCounter(Veltafen.Achievments.GameCountersManager.AC_RESTORE_N_HEALTH, health - old.Health);
			}
		}

		public void AddMaxHeathAddition(int count)
		{
			PlayerStatsParam old = GetParam(StatsType.max_health);
			// Only the addition changes; the base maxHealth stays as it was set.
			maxHealthAddition += count;
			Changed(StatsType.max_health, old);
		}

		/// <summary>
		/// Back to the stats the player was created with.
		/// </summary>
		public void ResetPlayer()
		{
			// The addition and both room counters go back to zero.
			Set(initial, 0, 0, 0);
		}

		public void Set(PlayerStatsParam p, int maxHealthAddition, int roomEnterCount, int roomEnterCountForBanner)
		{
			name = p.Name; level = p.Level; exp = p.Exp; silver = p.Silver; gold = p.Gold;
			// The saved MaxHealth is a total, so the addition is subtracted to get the base back;
			// for example, 120 saved with an addition of 20 restores a base of 100.
			health = p.Health; maxHealth = p.MaxHealth - maxHealthAddition; avatar = p.Avatar;
			this.maxHealthAddition = maxHealthAddition;
			this.roomEnterCount = roomEnterCount;
			this.roomEnterCountForBanner = roomEnterCountForBanner;
			// The change is announced as all with no old values, so listeners get only the new
			// stats.
			Changed(StatsType.all, null);
		}
	}

	/// <summary>
	/// Keeps the player's stats and saves them under PLAYER_STATS.
	/// </summary>
	public class PlayerStatsManager : ISaveable<PlayerStatsManager.SaveData>
	{
		public class SaveData
		{
			public PlayerStatsParam stats;
			public int maxHealthAddition;
			public int roomEnterCount;
			public int roomEnterCountForBanner;
		}

		private PlayerStats stats;

		public PlayerStatsManager(PlayerStats stats)
		{
			this.stats = stats;
		}

		public PlayerStats GetStats()
		{
			return stats;
		}

		public SaveData GetSaveable()
		{
			// The snapshot lacks the addition and the room counters, so they are saved beside it.
			return new SaveData
			{
				stats = stats.GetParam(StatsType.all), maxHealthAddition = stats.GetMaxHealthAddition(),
				roomEnterCount = stats.GetRoomEnterCount(), roomEnterCountForBanner = stats.GetRoomEnterCountForBanner()
			};
		}

		public void Save()
		{
			SaveManager.Save<SaveData>(this);
		}

		public void Load()
		{
			SaveData data = SaveManager.Load<SaveData>(this);
			// A missing save, or one without stats, leaves the current stats as they are.
			if (data != null && data.stats != null)
			{
				stats.Set(data.stats, data.maxHealthAddition, data.roomEnterCount, data.roomEnterCountForBanner);
			}
		}

		public string GetSaveKey()
		{
			return "PLAYER_STATS";
		}
	}
}
