/*
 * Leaves the current room when its collider is tapped, at most once per instance. In a root
 * location it loads the target scene directly. Elsewhere it looks the scene up and logs when none
 * exists. In a search location that has a SearchManager, it ends the search as a fail instead of
 * loading.
 */
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Represents exit door in the room
/// </summary>
[RequireComponent(typeof(InputHandler))]
[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("Scenes/Exit Marker")]
public class ExitMarker : MonoBehaviour 
{
	public int exitToRoomId;
	
	private bool clicked = false;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake()
	{
		GetComponent<InputHandler>().RegisterAction(OnTouch);
	}
	
	/// <summary>
	/// OnTouch the specified pos.
	/// </summary>
	/// <param name="position">position of touch</param>
	private void OnTouch(Vector2 position)
	{
		// clicked is set just before any exit and is never cleared here, so later taps are ignored
		// while the exit runs.
		if (!clicked)
		{
			if (!Game.GetGameState().IsInputLocked())
			{
				// The tap counts only when the pinch-camera raycast returns this object's name, so
				// taps that hit other objects are dropped.
				if (SceneUtils.PinchCameraRaycastName(position) == gameObject.name)
				{
					if (!Game.GetWindowState().ExistWindows())
					{
						if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.root)
						{
							clicked = true;
							ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(exitToRoomId));
						}else
						{
							string scene = Res.GetLocationManager().GetScene(exitToRoomId);
							if (!string.IsNullOrEmpty(scene))
							{
								if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.search)
								{
									if (Singleton<SearchManager>.GetSingleton(false))
									{
										clicked = true;
										Singleton<SearchManager>.GetSingleton(false).EndSearch(SearchResultStatus.fail, 1f);
									}
									else
									{
										clicked = true;
										ObjectUtils.LoadLevel(scene);
									}
								}
								else
								{
									clicked = true;
									ObjectUtils.LoadLevel(scene);
								}
							}
							else
							{
								Debug.Log("not exist room with id: "+exitToRoomId);
							}
						}
					}
				}
			}
		}
	}
}
