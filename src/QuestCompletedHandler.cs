/*
 * Passes a completed quest to the action held by BaseHandler, or ignores it when no action is set.
 */
using System;
using Veltafen.Quests;
using UnityEngine;

[AddComponentMenu("Quests/Quest Completed Handler")]
public class QuestCompletedHandler : BaseHandler<Action<Quest>> {
    public void OnQuestCompleted(Quest q) {
        if (action != null) {
            action(q);
        }
    }
}
