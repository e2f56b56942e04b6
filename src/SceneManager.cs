using UnityEngine;

/// <summary>
/// Read-Only Scene manager.
/// </summary>
[AddComponentMenu ("Scenes/Scene Manager")]
public class SceneManager : Singleton<SceneManager> 
{
	/// <summary>
	/// Set in the scene; nothing here changes it at runtime.
	/// </summary>
	public int sceneId;

	public int GetSceneId()
	{
		return sceneId;
	}
}
