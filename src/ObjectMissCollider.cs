/*
 * Counts taps that hit this collider on the pinch camera but hit nothing on the main camera, and
 * plays a miss sound for each. Five such misses within 3 seconds of the first one open the search
 * penalty panel, but only once the manual is completed.
 */
using UnityEngine;

[RequireComponent(typeof(InputHandler))]
[AddComponentMenu("Search/Object Miss Collider")]
public class ObjectMissCollider : MonoBehaviour {
    int clickCounter = 0;
    float firstTime = 0f;
    float secondTime = 0f;


    void Start () {
        GetComponent<InputHandler>().RegisterAction(OnTouch);
	}
	
	void Update () {
	}
	
	void OnTouch (Vector2 pos) {
        if (!Game.GetWindowState().ExistWindows() &&
			SceneUtils.PinchCameraRaycastName(pos) == name &&
			string.IsNullOrEmpty(SceneUtils.MainCameraRaycastName(pos))) {
            // Misses are counted only when a SoundManager exists.
            if (SoundManager.GetSingleton() != null) {
                SoundManager.GetSingleton().PlayObjectMiss();
				
				clickCounter++;
				if(clickCounter == 1) {
					firstTime =  Time.time;
				}
				if(clickCounter == 5) {
					secondTime = Time.time;
					// Example: first miss at 10.0 s and fifth at 12.5 s gives 2.5 ≤ 3, so the
					// penalty path runs. Either way the counter returns to 0, so the next miss
					// opens a new window.
					if(Mathf.Abs(secondTime - firstTime) <= 3f) {
						firstTime = -100f;
						secondTime = 100f;
						clickCounter = 0;
						if (Game.GetManualManager().IsManualCompleted())
                            SearchPenaltyPanel.Create();
					}
					else {
						clickCounter = 0;
					}
				}
			}
        }
	}
}
