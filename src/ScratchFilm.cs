using UnityEngine;

public class ScratchFilm : MonoBehaviour {

    private float timer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Time.deltaTime is scaled time, so the timer stands still while Time.timeScale is zero.
        timer += Time.deltaTime;
        // The value only grows here; it is never reset.
        renderer.material.SetFloat("_Timer", timer);
	}
}
