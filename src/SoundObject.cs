using UnityEngine;

public class SoundObject : SoundSource {

	// Use this for initialization
	void Start () {
        // Takes the sound volume once at start. Play does nothing.
        GetComponent<AudioSource>().volume = Singleton<SoundManager>.GetSingleton(false).GetVolume();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void Play() { }
}
