/*
 * Repeatedly draws attention to a quest list button for story and charge_story_collection quests.
 * Init stores the quest and the two animation components and, for those types, starts
 * CorStartAnimation. That coroutine waits 10 s and then pulses the color from grey to green and
 * plays the translate animation. Update restarts it when no coroutine is pending, the legacy
 * animation exists and has stopped, and no windows are open. Disabling stops everything and
 * restores the grey color and local y of 0.
 */
using System.Collections;
using System.Collections.Generic;
using Veltafen.Quests;
using UnityEngine;

[AddComponentMenu("Quests/Misc/Quest List Button")]
public class QuestListButton : MonoBehaviour {
    private Quest quest;
    /// <summary>
    /// Stops Update from starting a second coroutine during the 10-second wait.
    /// </summary>
    private bool corStarted = false;
    private ColorPulseAnimation colorPulseAnimation;
    private QuestListButtonTranslateAnimation questListButtonTranslateAnimation;

    /// <summary>
    /// Before Init, quest is null, so enabling does nothing and Init starts the first cycle.
    /// </summary>
    void OnEnable() {
        if (quest != null) {
            if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection) {
                StartCoroutine(CorStartAnimation());
            }
        }
    }

    void OnDisable() {
        ResetAnimation();
    }

    public void ResetAnimation() {

        StopAllCoroutines();
        corStarted = false;
        if (animation) {
            animation.Stop();
        }
        // The same grey (150/255 per channel) that the color pulse starts from.
        renderer.material.SetColor("_Color", new Color(150 / 255.0f, 150 / 255.0f, 150 / 255.0f));
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
    }

    public void Init(Quest quest) {
        this.quest = quest;

        colorPulseAnimation = GetComponent<ColorPulseAnimation>();
        questListButtonTranslateAnimation = GetComponent<QuestListButtonTranslateAnimation>();

        if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection) {
            StartCoroutine(CorStartAnimation());
        }
    }

    IEnumerator CorStartAnimation() {
        corStarted = true;
        yield return new WaitForSeconds(10.0f);

        if (animation) {
            animation.Stop();
        }
        if (quest != null) {

            if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection) {
                colorPulseAnimation.Animate(new Color(150 / 255.0f, 150 / 255.0f, 150 / 255.0f), new Color(96 / 255.0f, 255 / 255.0f, 0 / 255.0f), 0.6f);
                questListButtonTranslateAnimation.Animate();
            }

        }
        corStarted = false;

    }

    void Update() {
        if (quest != null) {
            if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection) {
                // Restarts depend on the legacy animation component; without one, the button
                // animates only after Init or OnEnable.
                if (!corStarted && animation && !animation.isPlaying) {
                    if (!Game.GetWindowState().ExistWindows()) {
                        StartCoroutine(CorStartAnimation());
                    }

                }
            }
        }
    }
}
