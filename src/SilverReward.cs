/*
 * Grants silver: Process adds the stored count through the player stats with true as the second
 * argument, and the save info holds the amount in silverCount alone.
 */
using UnityEngine;

public class SilverReward : Reward {

	private int count;
	
	public SilverReward(int count) {
		this.count = count;
		rewardType = RewardType.silver;
	}
	
	public override void Process() {
		Game.GetPlayerStats().AddSilver(count, true);
	}

	public override string ToString ()
	{
		return string.Format ("[SilverReward: count: {0}]", count);
	}

	public override int GetCount ()
	{
		return count;
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			rewardType = this.rewardType,
			silverCount = count
		};
	}
}
