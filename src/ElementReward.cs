/*
 * Rewards that grant inventory items: weapons, bonuses, food, charges and tools. Each holds an
 * item id and a count, which its constructor sets along with its reward type. Process sends the
 * pair to an inventory sub-manager: weapons and charges both go to the other manager, while
 * bonuses, food and tools go to their own managers. GetSaveInfo writes the id into elementId and
 * the count into count, so only the saved rewardType tells a weapon apart from a charge with the
 * same id.
 */
using Veltafen.DataResources;

public class WeaponReward : ElementReward {
	private string weaponId;
	private int count;
	
	/// <summary>
	/// The reward type is fixed here, and this class never changes it afterwards.
	/// </summary>
	public WeaponReward(string weaponId, int count)  {
		this.weaponId = weaponId;
		this.count = count;
		rewardType = RewardType.weapon;
	}
	
	public override int GetCount() {
		return count;
	}
	
	/// <summary>
	/// Each call forwards the count again. Nothing here records that the reward was processed, so
	/// repeat calls repeat the AddItem call.
	/// </summary>
	public override void Process() {
		Game.GetInventoryManager().GetOtherManager().AddItem(weaponId, count);
	}

	/// <summary>
	/// Leaves goldCount, silverCount and expCount at zero, because element rewards use only
	/// elementId and count.
	/// </summary>
	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			elementId = weaponId,
			count = count,
			rewardType = this.rewardType
		};
	}
	
	public override string ToString ()
	{
		return string.Format ("weapon reward: {0}  count: {1}", weaponId, count);
	}

	public override string GetElementId ()
	{
		return weaponId;
	}
}

public class BonusReward : ElementReward {
	private string bonusId;
	private int count;
	
	public BonusReward(string bonusId, int count) {
		this.bonusId = bonusId;
		this.count = count;
		rewardType = RewardType.bonus;
	}
	
	public override int GetCount() {
		return count;
	}
	
	public override void Process() {
		Game.GetInventoryManager().GetBonusManager().AddItem(bonusId, count);
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			elementId = bonusId,
			count = count,
			rewardType = this.rewardType
		};
	}

	public override string ToString ()
	{
		return string.Format ("bonus reward: {0}  count: {1}", bonusId, count);
	}

	public override string GetElementId ()
	{
		return bonusId;
	}
}

public class FoodReward : ElementReward {
	private string foodId;
	private int count;
	
	public FoodReward(string foodId, int count) {
		this.foodId = foodId;
		this.count = count;
		this.rewardType = RewardType.food;
	}
	
	public override int GetCount() {
		return count;
	}
	
	public override void Process() {
		Game.GetInventoryManager().GetFoodManager().AddItem(foodId, count);
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			elementId = foodId,
			count = count,
			rewardType = this.rewardType
		};
	}

	public override string ToString ()
	{
		return string.Format ("food reward: {0} count: {1}", foodId, count);
	}

	public override string GetElementId ()
	{
		return foodId;
	}
	
}

public class ChargeReward : ElementReward {
	private string chargeId;
	private int count;
	
	public ChargeReward(string chargeId, int count) {
		this.chargeId = chargeId;
		this.count = count;
		this.rewardType = RewardType.charge;
	}
	
	public override int GetCount() {
		return count;
	}
	
	public override void Process() {
		// Uses the same other manager as WeaponReward, so weapon ids and charge ids are both added
		// through it.
		Game.GetInventoryManager().GetOtherManager().AddItem(chargeId, count);
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			elementId = chargeId,
			count = count,
			rewardType = this.rewardType
		};
	}

	public override string GetElementId ()
	{
		return chargeId;
	}
}

public class ToolReward : ElementReward {
	private string toolId;
	private int count;
	
	/// <summary>
	/// The parameter tid is stored as toolId. The count is not checked, so zero or negative values
	/// pass straight through to Process.
	/// </summary>
	public ToolReward(string tid, int count) {
		toolId = tid;
		this.count = count;
		rewardType = RewardType.tool;
	}
	
	public override int GetCount() {
		return count;
	}
	
	public override void Process() {
		Game.GetInventoryManager().GetToolManager().AddItem(toolId, count);
	}

	public override RewardSaveInfo GetSaveInfo ()
	{
		return new RewardSaveInfo() {
			elementId = toolId,
			count = count,
			rewardType = this.rewardType
		};
	}

	public override string ToString ()
	{
		return string.Format ("tool reward: {0}  count: {1}", toolId, count);
	}

	public override string GetElementId ()
	{
		return toolId;
	}
}
