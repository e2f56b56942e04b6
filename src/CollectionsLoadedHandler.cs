using UnityEngine;
using System;


/// <summary>
/// Calls the registered parameterless action when collections finish loading, if there is one.
/// </summary>
public class CollectionsLoadedHandler : BaseHandler<Action> 
{
	#region Method
	
	public void OnCollectionsLoaded ()
	{
		if (action != null)
			action();
	}
	
	#endregion
}
