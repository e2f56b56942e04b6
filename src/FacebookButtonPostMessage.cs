/*
 * Hooks up a button that clears manual arrows and posts a localized invite text to Facebook, with
 * the current player's hex id put in place of %code%.
 */
using UnityEngine;

public class FacebookButtonPostMessage : MonoBehaviour {

	[SerializeField]
	private UIButton facebookButton;
		
	
	void Start () {
		Debug.Log("on facebook button clicked");
		facebookButton.SetValueChangedDelegate(OnFacebookButton);
	}
	
	private string GetInviteString() {
		string rString = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("facebook_invite"), "%code%", Game.StorageManager.GetUserManager().GetUser(Game.StorageManager.GetUserManager().GetPlayerId()).GetHexIdString());		
		return rString;
	}
	
	private void OnFacebookButton(IUIObject btn) {
		ManualArrow.DestoyAll();
		Debug.Log ("FacebookButtonPostMessage : On Facebook Button Clicked");
		Debug.Log("Facebook Text : " + GetInviteString());
		// The invite string is built twice per click, once for the log and once for the post.
		Singleton<FacebookSceneManager>.GetSingleton(false).PostMessage ( GetInviteString () );
		
	}
}
