/*
 * Wraps Unity's Social API for Game Center. Init starts authentication once per instance. Progress
 * reports and the achievements UI go through only on iPhone with an authenticated local user and
 * otherwise do nothing. HasAchievment tells whether an id is in the fixed list.
 */
using UnityEngine;

public class GameCenterManager {
	
	private bool needAuthinticate = true;
	
	/// <summary>
	/// Ids checked by HasAchievment; they are the same ids that AchievmentManager verifies.
	/// </summary>
	private string[] achievmentIds = new string[] {
		"A0001",
		"A0002",
		"A0003",
		"A0004",
		"A0005",
		"A0006",
		"A0007",
		"A0008",
		"A0009",
		"A0010",
		"A0011",
		"A0012",
		"A0013",
		"A0014",
		"A0015",
		"A0016",
		"A0017",
		"A0018",
		"A0019",
		"A0020",
		"A0021",
		"A0022",
		"A0023",
		"A0024",
		"A0025",
		"A0026",
		"A0027"
	};
	
	public bool HasAchievment(string aid) {
		foreach (string a in achievmentIds) {
			if (a == aid) {
				return true;
			}
		}
		
		return false;
	}
	public void Init() {
		// Cleared before the platform check, so a later Init never retries, even when the first
		// attempt was skipped.
		if (needAuthinticate) {
			needAuthinticate = false;
			if (Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser !=null && !Social.localUser.authenticated) {
				Social.localUser.Authenticate((bool status) => 
				{

				});
			}
			
		}
	}
	
	public void ReportProgress(string aid, float progress) {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser !=null && Social.localUser.authenticated) {
			Social.ReportProgress(aid, progress, (bool status) => 
			{
	
			});
		}
	}
	public void ShowAchievmentsUI() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser !=null && Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		}
		
		
	}
	
	public void ShowGameCenterBanner() {
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}
}
