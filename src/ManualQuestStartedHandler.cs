/*
 * Forwards a started manual quest's id to the handler's stored action, if one is set.
 */
using UnityEngine;

public class ManualQuestStartedHandler : BaseHandler<System.Action<string>>
{
    public void OnManualQuestStarted(string questId)
    {
        if (action != null)
        { action(questId); }
    }
}
