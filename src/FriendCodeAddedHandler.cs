/*
 * Forwards a friend-added result to the registered success callback and an error code to the
 * failure callback, skipping whichever is unset.
 */
using UnityEngine;
using System;
using Veltafen.Data;

[AddComponentMenu("Network/Friend Code Added Handler")]
public class FriendCodeAddedHandler : TwoStateHandler<Action<UserData>, Action<int>> {
	
	public void OnFriendAdded(UserData data)
	{
		if(action != null)
			action(data);
	}
	
	public void OnError(int code)
	{
		if(failAction != null)
			failAction(code);
	}
}
