/*
 * Passes a network error type to the base handler's callback when one is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("Network/Network Error Handler")]
public class NetworkErrorHandler : BaseHandler<Action<NetworkErrorType>>
{
	public void OnNetworkError(NetworkErrorType errorType) {
		if (this.action != null) {
			this.action (errorType);
		}
	}
}
