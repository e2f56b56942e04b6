/*
 * Grants gold by adding the stored count through the player stats; its save info carries the
 * amount in goldCount and leaves elementId and count unset.
 */
using UnityEngine;

public class GoldReward : Reward {
	
	private int count;
	
	public GoldReward(int count) {
		this.count = count;
		rewardType = RewardType.gold;
	}
	
	public override void Process() {
		Game.GetPlayerStats().AddGold(count, true);
	}

	public override string ToString ()
	{
		return string.Format ("[GoldReward: {0}]", count);
	}

	public override int GetCount ()
	{
		return count;
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			rewardType = this.rewardType,
			goldCount = count
		};
	}
}
