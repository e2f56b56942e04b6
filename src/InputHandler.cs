/*
 * Passes a tap position on to the registered Vector2 action, if there is one.
 */
using System;
using UnityEngine;

[AddComponentMenu("Input/Input Handler")]
public class InputHandler : BaseHandler<Action<Vector2>> 
{
	#region Method
	
	public void OnTap (Vector2 position)
	{
		if (action != null)
			action(position);
	}
	
	#endregion
}
