/*
 * Passes a bonus id and count on to the registered action, if there is one.
 */
using UnityEngine;
using System;

public class BonusAddedHandler : BaseHandler<Action<string, int>> 
{
	#region Method
	
	public void OnBonusAdded (string bId, int c)
	{
		if (action != null)
			action(bId, c);
	}
	
	#endregion
}
