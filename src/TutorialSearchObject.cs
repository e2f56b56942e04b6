/*
 * Exposes an object id set in the Unity inspector; code can only read it.
 */
using UnityEngine;

public class TutorialSearchObject : MonoBehaviour
{
	[SerializeField]
	private int objectId;
	
	
	public int GetObjectId()
	{
		return objectId;
	}
}
