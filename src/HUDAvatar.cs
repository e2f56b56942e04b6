/*
 * Shows the player's avatar texture on this object's sprite and opens the avatar panel when the
 * object is touched; avatar or full-stats updates change the texture.
 */
using Veltafen.DataResources;
using UnityEngine;
using Veltafen.PlayerAPI;
using System.Collections;

[RequireComponent(typeof(InputHandler))]
[RequireComponent(typeof(GameStateChangedHandler))]
[RequireComponent(typeof(BoxCollider))]
public class HUDAvatar : MonoBehaviour {
	public void Awake() {
		GetComponent<InputHandler>().RegisterAction(OnTouch);
		GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnStatsChanged);
		
		// Sets nothing until the player, stats and avatar manager exist. An avatar id of 0 or
		// below gets a transparent texture; otherwise the texture is set after 0.1 s.
		if (Game.GetPlayer() != null && Game.GetPlayerStats() != null && Res.GetAvaManager() != null) {
			if (Game.GetPlayerStats().GetAvatar() > 0) {
				StartCoroutine(ShowAva());
			} else {
				this.GetComponent<SpriteBase>().SetTex(TexturesHolder.GetTransparentTexture());
			}
		}
	}

	private IEnumerator ShowAva() {
		yield return new WaitForSeconds(0.1f);
		this.GetComponent<SpriteBase>().SetTex(Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
	}
	
	public void OnTouch(Vector2 position) {
		// Opens only when the raycast hits an object with this name and no avatar panel is open.
		if (SceneUtils.MainCameraRaycastName(position) == this.name && !Game.GetWindowState().ExistWindow("AVATAR_PANEL")) {
			AvatarPanel.Create();
		}
	}

	private void OnStatsChanged(PlayerStatsParam param) {
		if(param.StatsType == StatsType.avatar || param.StatsType == StatsType.all) {
			print("Received avatar message");
			GetComponent<SpriteBase>().SetTex(Res.GetAvaManager().GetTexture(param.Avatar));
		}
	}
}
