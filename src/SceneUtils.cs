/*
 * Scene helpers for Unity object lookup, screen-point raycasts from the main camera and the pinch
 * camera, moving world points between the two cameras through screen space, and checking the
 * current scene's location type. The pinch raycast helpers first test that the PinchCamera
 * singleton exists; if it does not, they return an empty name or false.
 */
using UnityEngine;
using Veltafen.DataResources;

public static class SceneUtils {
	
	public static T FindObjectOfType<T>() {
		// When the Unity call finds no active object it returns null, so the result is null.
		T type = (T)((object)UnityEngine.GameObject.FindObjectOfType(typeof(T)));
		return type;
	}
	
	public static T[] FindObjectsOfType<T>() {
		T[] types = (T[])((object)UnityEngine.GameObject.FindObjectsOfType(typeof(T)));
		return types;
	}
	
	public static bool ExistObjectOfType<T>() {
		T[] types = FindObjectsOfType<T>();
		if(types.Length > 0) {
			return true;
		}
		
		return false;
	}
	
	public static string PinchCameraRaycastName(Vector2 position) {
		if(Singleton<PinchCamera>.GetSingleton (false)) {
			Ray ray = Singleton<PinchCamera>.GetSingleton (false).camera.ScreenPointToRay((Vector3)position);
			RaycastHit hit;
			// Casts up to 10000 units and hits only colliders on the layer selected by mask 256,
			// while MainCameraRaycastName uses ~256 to hit every other layer.
			if(Physics.Raycast (ray, out hit, 10000f, 256)) {
				return hit.transform.name;
			}
		}
		
		return string.Empty;
	}
	
	public static bool ExistPinchColliderInColliders(string objName, Vector2 position) {
		if(Singleton<PinchCamera>.GetSingleton (false)) {
			Ray ray = Singleton<PinchCamera>.GetSingleton (false).camera.ScreenPointToRay((Vector3)position);
			// Unlike the single raycast above, this has no distance or layer limit and matches by
			// object name, so any hit along the ray with that name counts.
			RaycastHit[] hits = Physics.RaycastAll(ray);
			foreach(RaycastHit hit in hits) {
				if(hit.transform.name == objName) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	public static string MainCameraRaycastName(Vector2 position) {
		if((UnityEngine.Camera) UnityEngine.Camera.main) {
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay((Vector3)position);
			RaycastHit hit;
			if(Physics.Raycast (ray, out hit, 10000f, ~256)) {
				return hit.transform.name;
			}
		}
		
		return string.Empty;
	}
	
	public static Vector3 FromPinchPointToDefaultPoint(Vector3 pinchPoint) {
		// Goes from world to screen on the pinch camera, then from screen to world on the main
		// camera. The z of screenPoint is the distance from the pinch camera, and it is reused as
		// the depth for the main camera.
		Vector3 screenPoint = Singleton<PinchCamera>.GetSingleton(false).camera.WorldToScreenPoint(pinchPoint);
		Vector3 defaultPoint = UnityEngine.Camera.main.ScreenToWorldPoint(screenPoint);
		
		return defaultPoint;
	}
	
	public static Vector3 FromDefaultToPinchPoint(Vector3 defaultPoint) {
		Vector3 screenPoint = UnityEngine.Camera.main.WorldToScreenPoint(defaultPoint);
		Vector3 pinchPoint = Singleton<PinchCamera>.GetSingleton(false).camera.ScreenToWorldPoint(screenPoint);
		
		return pinchPoint;
	}
	
	public static bool IsMap() {
		return Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.root;
	}
	
	public static bool IsHallway() {
		return Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.hallway;
	}
	
	public static bool IsSearchRoom() {
		return Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.search;
	}
}
