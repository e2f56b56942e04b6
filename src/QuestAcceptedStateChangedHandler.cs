/*
 * Keeps one callback and passes each quest from OnAccepetedQuestStateChanged to it.
 */
using System;
using Veltafen.Quests;

[UnityEngine.AddComponentMenu("Quests/Handlers/Quest Accepted State Changed Handler")]
public class QuestAcceptedStateChangedHandler : UnityEngine.MonoBehaviour {
    Action<Quest> questAction;

    public void OnAccepetedQuestStateChanged(Quest quest) {

        // Until RegisterAction is called, notifications are dropped; a later RegisterAction
        // replaces the earlier callback.
        if (questAction != null) {
            questAction(quest);
        }
    }

    public void RegisterAction(Action<Quest> qa) {
        questAction = qa;
    }


}
