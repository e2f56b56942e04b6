/*
 * Passes exist-user results and request errors to the success and failure actions held by its
 * base, and does nothing when none is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("Network/Exist Metwork User Handler")]
public class ExistUserHandler : TwoStateHandler<Action<long, int>, Action<int>>
{
	#region Events

	public void OnExistUser(long user, int status)
	{
		if (action != null)
			action(user, status);
	}
	
	public void OnExistUserRequestError(int error)
	{
		if (failAction != null)
			failAction(error);
	}
	#endregion
}
