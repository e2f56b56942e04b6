/*
 * The first instance persists across scene loads through its own static flag, and each later
 * instance destroys itself in Awake.
 */
using UnityEngine;

public class AndroidBordersDark : MonoBehaviour 
{	
	static bool initialized = false;

	// Use this for initialization
	void Awake () 
	{		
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
}
