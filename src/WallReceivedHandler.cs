/*
 * Passes a received wall to the success callback, or signals the failure callback; either is
 * skipped when unset.
 */
using System;
using Veltafen.Network;
using UnityEngine;

#region WallReceivedHandler

public class WallReceivedHandler : TwoStateHandler<Action<Wall>, Action>
{
    public void OnWallReceivedSuccess(Wall w)
    {
        if (action != null)
        {
            action(w);
        }
    }

    public void OnWallReceivedFailed()
    {
        if (failAction != null)
        {
            failAction();
        }
    }
}

#endregion
