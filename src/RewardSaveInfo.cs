/// <summary>
/// Flat record shared by every reward type. Only the fields for rewardType are set, and the rest
/// keep their defaults.
/// </summary>
public class RewardSaveInfo {
	public RewardType rewardType;
	
	//If reward is gold
	public int goldCount;
	
	//If reward is silver
	public int silverCount;
	
	//If reward is exp
	public int expCount;

	/// <summary>
	/// Set for element and collection rewards only.
	/// </summary>
	public string elementId;
	
	//The count of elements
	public int count;
}
