/*
 * Grants a counted number of one collection element by id. Process hands the id and count to the
 * player collection manager, and GetSaveInfo stores them in the elementId and count fields.
 */
using UnityEngine;

public class CollectionElementReward : Reward {
	
	private string elementId;
	private int count;
	
	public CollectionElementReward (string eId, int c) {
		this.elementId = eId;
		this.count = c;
		this.rewardType = RewardType.collection_element;
	}
	
	public override void Process() {
		Game.GetPlayerCollectionManager().AddCollectionElement(elementId, count);
	}

	public override int GetCount ()
	{
		return count;
	}

	public override string ToString ()
	{
		return string.Format ("Collection element reward: element id : {0} count : {1}", elementId, count);
	}
	
	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			elementId = this.elementId,
			count = this.count,
			rewardType = this.rewardType
		};
	}
}
