/*
 * Forwards a received gift list to action and an error code to failAction, each only when it is
 * set.
 */
using Veltafen.Network;
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Network/Gifts/Gifts Received Handler")]
public class GiftsReceivedHandler : TwoStateHandler<Action<List<GiftData>>, Action<int>>
{
	public void OnGiftsReceived(List<GiftData> gifts) {
		if (this.action != null) {
			this.action(gifts);
		}
	}

	public void OnGiftsReceivedFailed(int errorCode) {
		UnityEngine.Debug.Log ("GIFTRECEIVEDHANDLER : OnGiftsReceivedFailed");
		if (failAction != null) {
			UnityEngine.Debug.Log("GIFTRECEIVEDHANDLER : failAction not null");
			failAction(errorCode);
		}
	}
}
