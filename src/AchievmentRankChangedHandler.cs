/*
 * Passes each rank change, with old and new rank, to the registered action, or drops it when none
 * is set.
 */
using UnityEngine;

[AddComponentMenu("Achievments/Achievment Rank Changed Handler")]
public class AchievmentRankChangedHandler : BaseHandler<System.Action<string, int, int>> {
	
	public void OnAchievmentRankChanged(string achievmentId, int oldRank, int newRank) {
		if (action!=null) {
			action(achievmentId, oldRank, newRank);
		}
	}
}
