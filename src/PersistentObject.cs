/*
 * Keeps this game object alive across scene loads from the moment it wakes.
 */
using UnityEngine;

public class PersistentObject : MonoBehaviour 
{

	void Awake () 
	{
		DontDestroyOnLoad(this.gameObject);
	}

}
