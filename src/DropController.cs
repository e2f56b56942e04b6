/*
 * Spawns an icon for a reward and hands it the reward together with its flight. The icon arcs from
 * the start point to a random landing point, and DropObject pays the reward out later.
 */
using UnityEngine;

[AddComponentMenu("Game/Drop/Drop Controller")]
public class DropController : Singleton<DropController>
{
	public void DropReward(Reward reward, Vector3 start, float time)
	{
		GetObject(reward.GetRewardType()).Drop(start, GetDropEnd(start), time, reward);
	}
	
	private DropObject GetSilverObject()
	{
		var go = (GameObject)Instantiate(PrefabsHolder.GetSilverIconPrefab());
		return go.AddComponent<DropObject>();
	}
	
	private DropObject GetGoldObject()
	{
		var go = (GameObject)Instantiate(PrefabsHolder.GetSilverIconPrefab());
		return go.AddComponent<DropObject>();
	}
	
	private DropObject GetExpObject()
	{
		var go = (GameObject)Instantiate(PrefabsHolder.GetExpIconPrefab());
		return go.AddComponent<DropObject>();
	}
	
	public DropObject GetObject(RewardType rType)
	{
		switch(rType)
		{
		case RewardType.exp: return GetExpObject();
		case RewardType.gold: return GetGoldObject();
		case RewardType.silver: return GetSilverObject();
		// Any reward type not listed gets the experience icon.
		default: return GetExpObject();
		}
	}
	
	private Vector3 GetDropEnd(Vector3 start)
	{
		// x runs from -1 to 1 and y from 0 to 1. The icon lands up to 400 units left or right and
		// up to 200 units below start. For example, x=0.5 and y=0.25 from (0,0) gives (200,-50).
		float x = Random.value * 2 - 1;
		float y = Random.value;
		
		float nx = start.x + 400.0f * x;
		float ny = start.y - 200.0f * y;
		float nz = start.z;
		
		return new Vector3(nx, ny, nz);
	}
}
