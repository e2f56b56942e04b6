/*
 * Unity component that raises the base class's success action or fail action (with an error code),
 * whichever is set, when a record write finishes.
 */
using System;
using UnityEngine;

[AddComponentMenu("Data/Record Written Handler")]
public class RecordWrittenHandler : TwoStateHandler<Action, Action<int>>
{
    public RecordWrittenHandler()
    {

    }

    public void OnRecordWritten()
    {
        if (action != null) action();
    }

    public void OnRecordWrittenFail(int code)
    {
        if (failAction != null) failAction(code);
    }
}
