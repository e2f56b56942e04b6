using UnityEngine;
using System;

[AddComponentMenu("Network/Player Written Handler")]
public class PlayerWrittenHandler : TwoStateHandler<Action, Action<int>>
{
    /* 
     *  для передачи события о том, что данные успешно записаны
     */
    public void OnUserWritten()
    {
        // Both callbacks are optional; an event with no registered action is ignored.
        if (action != null)
        {
            action();
        }
    }
    /* 
     * для передачи события о том, что данные записаны с ошибкой
     * error - код ошибки
     */
    public void OnUserWritenFail(int error)
    {
        if (failAction != null)
        {
            failAction(error);
        }
    }
}
