/*
 * Passes a wall-entry-added result to the registered success callback with the new entry, or
 * signals the failure callback; either call is skipped when its callback is unset.
 */
using System;
using Veltafen.Network;
using UnityEngine;

#region WallEntryAddedHandler

[AddComponentMenu("Network/Wall Entry Added Handler")]
public class WallEntryAddedHandler : TwoStateHandler<Action<IWallEntry>, Action>
{
    public void OnWallEntryAdded(IWallEntry we)
    {
        if (action != null)
        {
            action(we);
        }
    }

    public void OnWallEntryAddedFail()
    {
        if (failAction != null)
        {
            failAction();
        }
    }
}

#endregion
