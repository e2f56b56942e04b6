/*
 * Singleton component in the Input menu whose Start and Update have empty bodies.
 */
using UnityEngine;

[AddComponentMenu("Input/Pinch Camera")]
public class PinchCamera : Singleton<PinchCamera> 
{
	#region MonoBehaviour
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	#endregion
}
