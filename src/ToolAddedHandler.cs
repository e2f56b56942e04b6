using UnityEngine;
using System;

/// <summary>
/// Passes a tool id and count on to the registered action, if there is one.
/// </summary>
public class ToolAddedHandler : BaseHandler<Action<string, int>> 
{
	#region Method

	public void OnToolAdded (string tid, int c)
	{
		if (action != null)
			action(tid, c);
	}

	#endregion
}
