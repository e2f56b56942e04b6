/*
 * Forwards a timer-completed call, with its duration, to the registered action if there is one.
 */
using UnityEngine;
using System;

[AddComponentMenu("Search/Search Timer Completed Handler")]
public class SearchTimerCompletedHandler : BaseHandler<Action<float>> {

    public void OnTimerCompleted(float duration) {
        if (action != null) action(duration);
    }

}
