using UnityEngine;
using System;

/// <summary>
/// Passes a food id and count on to the registered action, if there is one.
/// </summary>
public class FoodAddedHandler : BaseHandler<Action<string, int>> 
{
	#region Method
	
	public void OnFoodAdded (string fId, int c)
	{
		if (action != null)
			action(fId, c);
	}
	
	#endregion
}
