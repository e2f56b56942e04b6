/*
 * Passes an added gold amount on to the registered int action, if there is one.
 */
using UnityEngine;
using System;

public class PlayerGoldAddedHandler : BaseHandler<Action<int>> 
{
	#region Method
	
	public void OnPlayerGoldAdded (int c)
	{
		if (action != null)
			action(c);
	}
	
	#endregion
}
