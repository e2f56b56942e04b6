/*
 * Forwards a click on its button to the avatar panel, if one currently exists, as a request to
 * select this element's avatar id.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
[AddComponentMenu("Game/Avatar/Element")]
public class AvatarElement : MonoBehaviour {
	
	public int avatarId;	

	void OnEnable() {
		GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
	}
	
	void OnClick(IUIObject btn) {
		if(Singleton<AvatarPanel>.GetSingleton(false)) {
			Singleton<AvatarPanel>.GetSingleton(false).SelectElement(GetAvatarId());
		}
	}
	
	public int GetAvatarId() {
		return avatarId;
	}
}
