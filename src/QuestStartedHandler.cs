/*
 * Forwards each quest-started notification to the registered action; while no action is
 * registered, the notification is dropped.
 */
using UnityEngine;
using Veltafen.Quests;
using Veltafen.DataResources;

[AddComponentMenu("Quests/Quest Started Handler")]
public class QuestStartedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestStarted(Quest q)
    {
        if(action != null)
        {
            action(q);
        }
    }
}
