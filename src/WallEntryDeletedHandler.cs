/*
 * Passes a wall-entry deletion, identified by wall id and message id, to the success callback, or
 * signals the failure callback; unset callbacks are skipped.
 */
using System;

using UnityEngine;

public class WallEntryDeletedHandler : TwoStateHandler<Action<long, long>, Action>
{
    public void OnWallEntryDeleted(long wallId, long msgId)
    {
        if (action != null)
        {
            action(wallId, msgId);
        }
    }

    public void OnWallEntryDeletedFail()
    {
        if (failAction != null)
        {
            failAction();
        }
    }
}
