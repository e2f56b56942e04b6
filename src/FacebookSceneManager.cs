/*
 * Keeps one manager alive across scene loads: the first instance to wake persists and later copies
 * destroy themselves.
 */
using UnityEngine;

public class FacebookSceneManager : Singleton<FacebookSceneManager> {
	static bool initialized;
	public FacebookSceneManager() {}
    public static string screenshotFilename = "someScreenshot.png";
	
	void Awake() {
        // The static flag outlives scene loads, so any copy created after the first is removed.
        if (!initialized) {
			initialized = true;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
    void completionHandler(string error, object result) {}
    void Start () {}
    public void PostImage(byte[] bytes, string msg) {}
    public void PostMessage(string message) {}
}
