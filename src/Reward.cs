/*
 * Base for rewards: subclasses set rewardType in their constructors and implement granting,
 * counting and saving; ElementReward adds an item id.
 */
using UnityEngine;

public abstract class Reward {
	protected RewardType rewardType;
	
	public abstract void Process();
	public abstract int GetCount();
	
	public abstract RewardSaveInfo GetSaveInfo();
	
	protected Reward () {
	}
	
	public RewardType GetRewardType() {
		return rewardType;
	}
}

public abstract class ElementReward : Reward {
	public abstract string GetElementId();
}
