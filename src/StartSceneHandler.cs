/*
 * Start screen that moves to the loader scene after five seconds or when the player touches this
 * object, whichever comes first. Meanwhile it blinks a warning text and follows the device's
 * landscape orientation.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(InputHandler))]
[AddComponentMenu("Game/Start Scene Handler")]
public class StartSceneHandler : MonoBehaviour {

	[SerializeField]
	SpriteText warning;

	/// <summary>
	/// Shared by the timer and the touch handler, so Load runs at most once.
	/// </summary>
	bool clicked = false;
	bool warningVisible = true;

	void Start () {
		GetComponent<InputHandler>().RegisterAction(OnTouch);

		StartCoroutine(CorLoad());
		StartCoroutine(CorToggleText());
	}

	IEnumerator CorLoad() {
		yield return new WaitForSeconds(5);
		if(!clicked) {
			clicked = true;
			Load();
		}
	}

	IEnumerator CorToggleText() {
		// The warning stays shown for 1.5 seconds and hidden for 0.5 seconds, repeating while the
		// coroutine runs.
		while (true) {
			if (warningVisible) {
				yield return new WaitForSeconds(1.5f);
			} else {
				yield return new WaitForSeconds(0.5f);
			}

			if (warningVisible) {
				warningVisible = false;
				warning.gameObject.SetActiveRecursively(false);
			} else {
				warningVisible = true;
				warning.gameObject.SetActiveRecursively(true);
			}
		}
	}

	void Load() {
		GameObject loadLevelPanels = ObjectUtils.CreateGameObject(PrefabsHolder.GetLoadLevelPanelPrefab(),0,0,-490);
		loadLevelPanels.GetComponent<LoadLevelPanel>().SimpleLoad("LoaderScene");
	}

	void OnTouch(Vector2 pos) {
		// A touch counts only when the main camera raycast hits an object with this object's name.
		if(SceneUtils.MainCameraRaycastName(pos) == name) {
			if(!clicked) {
				clicked = true;
				Load();
			}
		}
	}

	void Update () {
		// Only the two landscape readings change the screen; portrait or flat device orientations
		// leave it as it is.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			if (UnityEngine.Screen.orientation != ScreenOrientation.LandscapeLeft) {
				UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}

		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
			if (UnityEngine.Screen.orientation != ScreenOrientation.LandscapeRight) {
				UnityEngine.Screen.orientation= ScreenOrientation.LandscapeRight;
			}
		}
	}
}
