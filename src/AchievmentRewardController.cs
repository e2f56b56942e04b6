/*
 * Keeps one persistent listener for achievement rank changes. For each rank increase up to
 * MAX_RANK it waits until the game is ready, the player is at the office or hallway and no windows
 * are open, then opens the rank reward popup.
 */
using UnityEngine;
using System.Collections;
using Veltafen.Achievments;
using Veltafen.DataResources;

[RequireComponent(typeof(AchievmentRankChangedHandler))]
[AddComponentMenu("Achievments/Achievment Reward Controller")]
public class AchievmentRewardController : MonoBehaviour {

	/// <summary>
	/// Static, so only the first instance survives across scene loads; later copies destroy
	/// themselves.
	/// </summary>
	private static bool started = false;
	
	void Start()
	{
		if (!started) {
			started = true;
			DontDestroyOnLoad(this.gameObject);
			GetComponent<AchievmentRankChangedHandler>().RegisterAction(OnRankChanged);
		} else {
			Destroy(this.gameObject);
		}
		
	}
	
	private void OnRankChanged(string achievmentId, int oldRank, int newRank) {
		// Example: a change from 2 to 3 shows a popup; 3 to 2, or a new rank above MAX_RANK, does
		// not.
		if (oldRank<newRank) {
			if (newRank <= AchievmentManager.MAX_RANK) {
				StartCoroutine(CorShowAchievmentDlg(achievmentId, newRank));
			}
		}
	}
	
	IEnumerator CorShowAchievmentDlg(string aid, int rank) {
		while (!Singleton<SceneManager>.GetSingleton()) {
			yield return new WaitForSeconds(0.5f);
		}
		
		while (!Singleton<GameController>.GetSingleton()) {
			yield return new WaitForSeconds(0.5f);
		}
		
		while (!Singleton<GameController>.GetSingleton().GameInitialized) { 
			yield return new WaitForSeconds(0.5f);
		}
				
		while (!(Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.office || Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)) {//Ждем пока не окажемся у себя дома
			yield return new WaitForSeconds(1f);
		}
				
		// The do-while waits at least one 0.73-second step even when no window is open.
		do {
			yield return new WaitForSeconds(0.73f);
		} while (Game.GetWindowState().ExistWindows());
		
		Achievment a= Game.GetAchievmentManager().GetAchievment(aid);
		if (a!=null) {
			AchievmentRankData ard = a.Data.GetRankData(rank);
			if (ard!=null) {
				AchievmentRankRewardPanel.Create(new AchievmentRankRewardPanel.Data{Achievment = a, Rank = ard});
			}
		}
	}
}
