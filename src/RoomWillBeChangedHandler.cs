/*
 * Passes the current and target room numbers, in that order, to the registered action before a
 * room change.
 */
using UnityEngine;
using System;

[AddComponentMenu("Game/Handlers/Room Will Be Changed Handler")]
public class RoomWillBeChangedHandler : BaseHandler<Action<int, int>> 
{
	#region Method

	public void OnRoomWillBeChanged (int current, int target)
	{
		if (action != null)
			action(current, target);
	}

	#endregion
}
