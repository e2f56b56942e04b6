/*
 * Grants experience: Process adds the stored count through the player stats with true as the
 * second argument, and the save info keeps the count in expCount only.
 */
using UnityEngine;

public class ExpReward : Reward {
	
	private int count;
	
	public ExpReward (int count) {
		this.count = count;
		this.rewardType = RewardType.exp;
	}
	
	public override void Process() {
		Game.GetPlayerStats().AddExp(count, true);
	}

	public override string ToString ()
	{
		return string.Format ("[ExpReward: count {0}]", count);
	}

	public override int GetCount ()
	{
		return count;
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			rewardType = this.rewardType,
			expCount = count
		};
	}
}
