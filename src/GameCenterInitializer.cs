using UnityEngine;

[AddComponentMenu("Achievments/Game Center Initializer")]
public class GameCenterInitializer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// GameCenterManager.Init does nothing after its first call, so running Start again does
		// not authenticate twice.
		Game.GetGameCenterManager().Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
