/*
 * Turns each release of the left mouse button into a tap message carrying the mouse position. No
 * message is sent while inputLocked is set.
 */
using UnityEngine;

[AddComponentMenu("Input/Input Manager")]
public class InputManager : Singleton<InputManager> {

	#region MonoBehaviour
	private bool touchStarted;
	private float maxTapDistance = 50;
	private float maxTapDuration = 0.5f;
	private float touchTimer = 0f;
	private bool inputLocked = false;
	
	private Vector2 startTouchPosition = Vector2.zero;
	private Vector2 endTouchPosition = Vector2.zero;
	
	void Update () {
		// A tap fires on button release, with no check on how far or how long the pointer moved.
		if(Input.GetMouseButtonUp(0) && !inputLocked)
		{
			MessageSender.SendOnTapMessage(Input.mousePosition);
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
	}
	#endregion

}
