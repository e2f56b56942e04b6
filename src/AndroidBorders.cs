/*
 * Keeps the first instance alive across scene loads through a static flag, and destroys each later
 * instance in Awake.
 */
using UnityEngine;

public class AndroidBorders : MonoBehaviour {
	
	public GameObject borderLeft;
	public GameObject borderRight;
	
	static bool initialized = false;

	// Use this for initialization
	void Awake () {
				
		if (!initialized)
		{
			initialized = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void Start () {
	
	}
}
