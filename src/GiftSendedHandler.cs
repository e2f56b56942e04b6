/*
 * Passes the outcome of sending a gift to the callbacks held by its TwoStateHandler base: success
 * hands a MessageData to action and failure hands the error code to failAction. A callback that is
 * not set is only logged.
 */
using System;
using UnityEngine;

[AddComponentMenu("Network/Gift Sended Handler")]
public class GiftSendedHandler : TwoStateHandler<Action<GiftSendedHandler.MessageData>, Action<int>>
{
	public void OnGiftSended(MessageData data) {
		UnityEngine.Debug.Log ("GiftSendedHandle : OnGiftSended ");
		if (action != null) {
			UnityEngine.Debug.Log ("GiftSendedHandle : OnGiftSended : action not null");
			action (data);
		} else {
			UnityEngine.Debug.Log ("GiftSendedHandle : OnGiftSended : action is null");
		}
	}

	public void OnGiftSendedFail(int errorCode) {
		UnityEngine.Debug.Log ("GiftSendedHandle : OnGiftSendedFail ");
		if (failAction != null) {
			UnityEngine.Debug.Log ("GiftSendedHandle : OnGiftSendedFail : failAction not null ");
			failAction (errorCode);
		} else {
			UnityEngine.Debug.Log ("GiftSendedHandle : OnGiftSendedFail : action is null");
		}
	}
	
	/// <summary>
	/// A plain property bag: until set, the ids and Count are zero and GiftId is null.
	/// </summary>
	public class MessageData
	{
		public long Sender
		{
			get;
			set;
		}
		
		public long Receiver
		{
			get;
			set;
		}
		
		public string GiftId
		{
			get;
			set;
		}
		
		public int Count
		{
			get;
			set;
		}
		
		public MessageData()
		{
	    }
	}
}
