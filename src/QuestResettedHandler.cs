/*
 * Passes each quest-reset notification to the registered action, if one is set.
 */
using UnityEngine;
using Veltafen.Quests;

public class QuestResettedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestResetted(Quest quest)
    {
        if(action != null)
        {
            action(quest);
        }
    }
}
