/*
 * Forwards a received random user list, or a failure without arguments, to the callbacks
 * registered on the handler, if they are set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Veltafen.Data;

public class RandomUsersReceivedHandler : TwoStateHandler<Action<List<UserData>>, Action>
{

    public void OnRandomUsersReceived(List<UserData> users)
    {
        if (action != null)
        {
            action(users);
        }
    }

    public void OnRandomUsersReceivedFail()
    {
        if (failAction != null)
        {
            failAction();
        }
    }
}
