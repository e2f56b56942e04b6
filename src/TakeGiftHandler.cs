/*
 * Component that passes the taken GiftData to the success action, or an integer code to the
 * failure action, but only when that action is set.
 */
using System;
using Veltafen.Network;
using UnityEngine;

public class TakeGiftHandler : TwoStateHandler<Action<GiftData>, Action<int>>
{
    public TakeGiftHandler()
        : base()
    {
    }

    public void OnGiftTaken(GiftData giftData)
    {
        if (action != null)
            action(giftData);
    }

    public void OnGiftTakenFail(int code)
    {
        if (failAction != null)
            failAction(code);
    }
}
