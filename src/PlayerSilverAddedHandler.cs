/*
 * Passes an added silver amount on to the registered int action, if there is one.
 */
using UnityEngine;
using System;

public class PlayerSilverAddedHandler : BaseHandler<Action<int>> 
{
	#region Method
	
	public void OnPlayerSilverAdded (int c)
	{
		if (action != null)
			action(c);
	}
	
	#endregion
}
