/*
 * Component that passes a wall id and an entry id to the registered action, when one is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("Network/Wall/Request Completed Status Setted Handler")]
public class RequestCompletedStatusSettedHandler : BaseHandler<Action<long, long>>
{
    public void OnCompletedStatusSetted(long wallId, long entryId) {
        if (action != null) {
            action(wallId, entryId);
        }
    }
}
