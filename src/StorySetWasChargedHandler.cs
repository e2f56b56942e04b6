using UnityEngine;
using System;

/// <summary>
/// Passes the id of a charged story set on to the registered action, if there is one.
/// </summary>
public class StorySetWasChargedHandler : BaseHandler<Action<string>> 
{
	#region Method
	
	public void OnStorySetWasCharged (string setId)
	{
		if (action != null)
			action(setId);
	}
	
	#endregion
}
