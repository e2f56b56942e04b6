/*
 * Forwards a sent request's details, or an integer error code on failure, to the callbacks
 * registered on the handler. RequestData holds the sender, wall, item id and message.
 */
using System;
using UnityEngine;

public class RequestSendedHandler : TwoStateHandler<Action<RequestSendedHandler.RequestData>, Action<int>>
{
    public class RequestData
    {
        public long Sender { get; set; }
        public long Wall { get; set; }
        public string ItemId { get; set; }
        public string Msg { get; set; }
    };
 
    public void OnRequestSended(RequestData data)
    {
        if (action != null)
        {
            action(data);
        }		
    }

    public void OnRequestSendedFail(int errorCode)
    {
        if (failAction != null)
        {
            failAction(errorCode);
        }
    }
}
