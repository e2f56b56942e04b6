/*
 * Passes a quest whose stage changed to the stored action, when one is set.
 */
using Veltafen.Quests;
using UnityEngine;

[AddComponentMenu("Manual/Quest stage changed handler")]
public class QuestStageChangedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestStageChanged(Quest quest)
    {
        if (action != null)
        { action(quest); }
    }
}
