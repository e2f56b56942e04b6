/*
 * Reacts to quest completion through the sibling QuestCompletedHandler by opening a reward window
 * that suits the quest type. Each reward window waits in its own coroutine until
 * Game.GetWindowState() reports no open window, so it never opens over another window.
 * OnQuestStarted is registered but empty. The two start coroutines show a timed "quest started"
 * banner and a start-quest dialog that opens only in a hallway scene with no window open. As in
 * QuestTargetManager, a static flag keeps one persistent instance.
 */
using UnityEngine;
using System.Collections;
using Veltafen.Quests;
using Veltafen.DataResources;

[RequireComponent(typeof(QuestCompletedHandler))]
[RequireComponent(typeof(QuestStartedHandler))]
[AddComponentMenu("Quests/Side Quest Completed Controller")]
public class SideQuestCompletedController : MonoBehaviour
{

    /// <summary>
    /// Shared by all instances; set by the first Awake and never cleared.
    /// </summary>
    static bool started = false;
    void Awake()
    {
        if (!started)
        {
            started = true;

            DontDestroyOnLoad(this.gameObject);
            // Only the surviving instance registers, so each event is handled once.
            GetComponent<QuestCompletedHandler>().RegisterAction(this.OnQuestCompleted);
            GetComponent<QuestStartedHandler>().RegisterAction(this.OnQuestStarted);
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

    void OnQuestStarted(Quest q)
    {
    }

    /// <summary>
    /// Waits in 2-second steps while any QuestStartedText exists, so banners never overlap, then
    /// shows this quest's banner for 2.5 seconds.
    /// </summary>
    System.Collections.IEnumerator CorStartQuest(Quest q)
    {
        //wait for started quests
        while (SceneUtils.FindObjectsOfType<QuestStartedText>().Length > 0)
        {
            yield return new WaitForSeconds(2f);
        }
        //show started quests
        var questTextPanel = (GameObject)GameObject.Instantiate(PrefabsHolder.GetQuestStartedTextPanelPrefab(), QuestStartedText.START_POSITION, Quaternion.identity);
        QuestStartedText comp = questTextPanel.GetComponent<QuestStartedText>();

        Debug.Log("quest started: " + q.GetData().GetName());
        // The localized "QATV" text gets the quest name substituted for "%name%".
        string st = TextUtils.ReplaceVar(Localization.GetText("QATV"), "%name%", q.GetData().GetName());
        comp.Init(st);
        comp.Show(null);
        
        //wait for time for reading
        yield return new WaitForSeconds(2.5f);
        
        //hide quest started;
        if (comp)
        {
            // The banner may have been destroyed during the 2.5-second wait, which is why comp is
            // tested before hiding it.
            comp.Hide(null);
        }
    }
    /// <summary>
    /// Waits in 0.2-second steps until a SceneManager singleton exists, then opens the start-quest
    /// dialog at once when the scene is a hallway or main hallway and no window is open.
    /// </summary>
    System.Collections.IEnumerator CorShowStartQuestDialog(IQuestStartPanelData qspd)
    {
        while (!Singleton<SceneManager>.GetSingleton(false))
        {
            yield return new WaitForSeconds(0.2f);
        }
        if(Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId())==LocationType.hallway
            || Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId())==LocationType.main_hallway)
        {
            if(!Game.GetWindowState().ExistWindows())
            {
                StartQuestPanel.Create(qspd.GetStartQuestPanelData());
                yield break;
            }
        }
        // Otherwise it polls every 0.33 seconds until the scene is a hallway, and repeats that
        // wait as long as a window is open, so both conditions hold on the same check; the inner
        // do-while always waits at least once.
        do
        {
            do
            {
                yield return new WaitForSeconds(0.33f);
            }
            while (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.hallway
                && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.main_hallway);
        }
        while (Game.GetWindowState().ExistWindows());
        StartQuestPanel.Create(qspd.GetStartQuestPanelData());
    }

    /// <summary>
    /// Find-collection-element quests get their own reward window, and story quests and unlisted
    /// types get none.
    /// </summary>
    void OnQuestCompleted(Quest q)
    {
        switch (q.GetData().GetQuestType())
        {
            case QuestType.side_explore_room:
                StartCoroutine(CorCreateQuestRewardWindow(q));
                break;
            case QuestType.side_kill_enemy:
                StartCoroutine(CorCreateQuestRewardWindow(q));
                break;
            case QuestType.side_find_collection_element:
                StartCoroutine(CorCreateFindCollectionElementRewardWindow(q));
                break;
            case QuestType.tutorial:
                StartCoroutine(CorCreateQuestRewardWindow(q));
                break;
            case QuestType.charge_collection:
                StartCoroutine(CorCreateQuestRewardWindow(q));
                break;
            case QuestType.manual:
                StartCoroutine(CorCreateQuestRewardWindow(q));
                break;
            case QuestType.charge_story_collection:
                StartCoroutine(CorCreateQuestRewardWindow(q));
                break;
            default:
                break;
        }
    }

    IEnumerator CorCreateQuestRewardWindow(Quest q)
    {
        // Polls once per frame; the find-collection variant below polls every 0.2 seconds instead.
        while (Game.GetWindowState().ExistWindows())
        {
            yield return new WaitForEndOfFrame();
        }
        SideQuestRewardPanel.Create(q);
    }
    
    IEnumerator CorCreateFindCollectionElementRewardWindow(Quest q)
    {
        while (Game.GetWindowState().ExistWindows())
        {
            yield return new WaitForSeconds(0.2f);
        }
        FindCollectionElementRewardWindow.Create(q);
    }
    
    
}
