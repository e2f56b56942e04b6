/*
 * Sets this HUD button's label from the current location. Once the game is initialized, a room
 * scene gets "btn_in_room" and any other location type gets "btn_in_map". Before initialization
 * the label is always "btn_in_room". Reloading a level runs the same check again.
 */
using UnityEngine;

using Veltafen.DataResources;

public class HudInRoomButton : MonoBehaviour 
{
	#region MonoBehaviour

	void OnEnable ()
	{
		if (GameController.GetSingleton().GameInitialized)
		{
			var type = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
			if (type == LocationType.room)
				GetComponent<UIButton>().Text = Localization.GetText("btn_in_room");
			else
				GetComponent<UIButton>().Text = Localization.GetText("btn_in_map");
		}
		else
		{
			GetComponent<UIButton>().Text = Localization.GetText("btn_in_room");
		}
	}
	void OnLevelWasLoaded(int lvl) {
		OnEnable();
	}
	#endregion
}
