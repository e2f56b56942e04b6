using Veltafen.DataResources;

/// <summary>
/// Game rules that join the data with the player's state: the maximum health, the reward of the room
/// being entered, and the share of exp and silver that the active bonuses add. A bonus whose effect has
/// tag 1 adds its value in percent to exp, tag 2 to silver (Data/object_effects).
/// </summary>
public static class GamePlay
{
	private const int EXP_BONUS_TAG = 1;
	private const int SILVER_BONUS_TAG = 2;

	/// <summary>
	/// The reward of the room being entered: the location's base for the player's rank, what the
	/// enemies there leave of it, and what the active bonuses add on top.
	/// </summary>
	public class RoomRewardData
	{
		public int BaseExp { get; set; }
		public int BaseSilver { get; set; }
		public int AffectedExp { get; set; }
		public int AffectedSilver { get; set; }
		public int BonusExpAddition { get; set; }
		public int BonusSilverAddition { get; set; }

		public int GetExpDiff()
		{
			return AffectedExp - BaseExp;
		}

		public int GetSilverDiff()
		{
			return AffectedSilver - BaseSilver;
		}
	}

	private static RoomRewardData roomRewardData;

	public static int GetMaxHealth()
	{
		return Game.GetPlayerStats().GetMaxHealth();
	}

	public static RoomRewardData GetRoomRewardData()
	{
		return roomRewardData;
	}

	/// <summary>
	/// A location with no rewards leaves no room reward data, so the location's own reward is used.
	/// </summary>
	public static void ComputeRoomRewardData(Location loc)
	{
		roomRewardData = null;
		if (loc == null || loc.GetReward() == null)
		{
			return;
		}
		LocationRank rank = Game.GetPlayerLocationsManager().GetLocationRank(loc.GetId());
		RewardRoomManager manager = new RewardRoomManager();
		RoomRewardData data = new RoomRewardData();
		data.BaseExp = loc.GetReward().GetExp(rank);
		data.BaseSilver = loc.GetReward().GetSilver(rank);
		data.AffectedExp = manager.GetExpModifiedByEnemy(data.BaseExp, loc.GetId());
		data.AffectedSilver = manager.GetSilverModifiedByEnemy(data.BaseSilver, loc.GetId());
		data.BonusExpAddition = GetExpBonusModifiedValue(data.AffectedExp) - data.AffectedExp;
		data.BonusSilverAddition = GetSilverBonusModifiedValue(data.AffectedSilver) - data.AffectedSilver;
		roomRewardData = data;
	}

	public static int GetExpBonusModifiedValue(int value)
	{
		return value + value * GetActiveBonusPercent(EXP_BONUS_TAG) / 100;
	}

	public static int GetSilverBonusModifiedValue(int value)
	{
		return value + value * GetActiveBonusPercent(SILVER_BONUS_TAG) / 100;
	}

	private static int GetActiveBonusPercent(int tag)
	{
		int percent = 0;
		EffectsDataManager.ObjectEffectsManager<BonusEffect> effects = Res.GetEffectsDataManager().GetBonusEffectManager();
		foreach (BonusData bonus in Res.GetStoreResourceManager().GetBonusManager().GetBonuses())
		{
			if (effects.GetTag(bonus.GetEffect()) == tag && Game.GetActiveBonusManager().HasActiveBonus(bonus.GetId()))
			{
				percent += effects.GetValue(bonus.GetEffect());
			}
		}
		return percent;
	}
}
