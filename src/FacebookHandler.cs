/*
 * Passes a finished social action and its key to the registered delegate, if one is set.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

public class FacebookHandler : BaseHandler<Action<FacebookController.SocialAction, string>>
{
	public void OnFacebookActionCompleted(FacebookController.SocialAction facebookAction, string actionKey)
	{
		if (action != null)
		{
			action(facebookAction, actionKey);
		}
	}
}
