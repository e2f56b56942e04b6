/*
 * Mutable id and rank pair for one achievement. The default and reset rank is 0, and SetRank
 * accepts any value without range checks.
 */
using UnityEngine;

namespace Veltafen.Achievments {
public class AchievmentState  {
	
	private string id;
	private int rank;
	
	public AchievmentState(string aid, int rank) {
		id = aid;
		this.rank = rank;
	}
	
	public void ResetRank() {
		rank = 0;
	}
	
	public string Id {
		get { 
			return id;
		}
	}
	
	public int Rank {
		get { 
			return rank;
		}
	}
	
	public void SetRank(int r) {
		rank = r;
	}
	public static AchievmentState GetDefaultState(string aid) {
		return new AchievmentState(aid, 0);
	}
}
}
