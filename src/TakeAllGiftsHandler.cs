/*
 * Component that calls the success action with no arguments, or the failure action with an integer
 * code, when that action is set.
 */
using System;
using UnityEngine;

public class TakeAllGiftsHandler : TwoStateHandler<Action, Action<int>> { 

    public TakeAllGiftsHandler()
        : base()
    {
    }

    public void OnAllGiftsTaken()
    {
        if (action != null)
            action();
    }

    public void OnAllGiftsTakeFail(int code)
    {
        if (failAction != null)
            failAction(code);
    }
}
