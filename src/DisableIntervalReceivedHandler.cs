using UnityEngine;
using System;

/// <summary>
/// Passes a received interval on to the registered float action, if there is one.
/// </summary>
public class DisableIntervalReceivedHandler : BaseHandler<Action<float>> 
{ 
	#region Method

	public void OnDisableIntervalReceived (float interval)
	{
		if (action != null)
			action(interval);
	}

	#endregion
}
