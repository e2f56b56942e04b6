/*
 * Keeps one controller alive across scene loads and shows a quest owner panel when a
 * charge_story_collection quest starts or completes. In Awake it registers callbacks with the
 * QuestStartedHandler and QuestCompletedHandler on the same object. OnLevelWasLoaded records the
 * location type of the new scene. Each start or complete event starts its own CorShowDialog
 * coroutine. That coroutine checks once per second and creates the panel only when the player is
 * at home or in the hallway, no windows are open and no LoadLevelPanel exists.
 */
using System.Collections;
using System.Collections.Generic;
using Veltafen.Quests;
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent(typeof(QuestStartedHandler))]
public class QuestDialogController : MonoBehaviour
{
    /// <summary>
    /// Holds the enum's default value until OnLevelWasLoaded runs with the game initialized, so
    /// dialogs queued before then keep waiting.
    /// </summary>
    LocationType lt;

    /// <summary>
    /// Static, so it is shared by every instance: the first Awake keeps its object, and any later
    /// copy destroys its own game object before registering anything.
    /// </summary>
    private static bool started = false;

    void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(this.gameObject);

            GetComponent<QuestStartedHandler>().RegisterAction(OnQuestStarted);
            GetComponent<QuestCompletedHandler>().RegisterAction(OnQuestCompleted);

            StartCoroutine(CorStartNotRunningQuests());
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

    void OnLevelWasLoaded()
    {
        if (!Singleton<GameController>.GetSingleton().GameInitialized)
        {
            return;
        }

        lt = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
    }


    void OnQuestStarted(Quest q)
    {
        if (q.GetData().GetQuestType() == QuestType.charge_story_collection)
        {
            print("story quest started");
            StartCoroutine(CorShowDialog(q, QuestOwnerPanelType.StartQuest));
        }
    }

    void OnQuestCompleted(Quest q)
    {
        if (q.GetData().GetQuestType() == QuestType.charge_story_collection)
        {
            StartCoroutine(CorShowDialog(q, QuestOwnerPanelType.CompleteQuest));
        }
    }

    private IEnumerator CorShowDialog(Quest q, QuestOwnerPanelType type)
    {
        bool created = false;
        // The loop ends only after QuestOwnerPanel.Create runs, so a dialog waits as long as the
        // location and window conditions fail. Two events in a row leave two coroutines pending.
        while (!created)
        {
            if ((lt == LocationType.home || lt == LocationType.hallway))
            {
                if (Game.GetWindowState() != null && !Game.GetWindowState().ExistWindows())
                {
                    if (!Singleton<LoadLevelPanel>.GetSingleton())
                    {
                        QuestOwnerPanel.Create(q, type);
                        created = true;
                        break;
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator CorStartNotRunningQuests()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
        }
    }
}
