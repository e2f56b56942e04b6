/*
 * Keeps a scroll list of running quests in step with quest events. Init must run first: it fetches
 * the UIScrollList, registers the event callbacks with the sibling handler components and adds one
 * StartQuestListContainer row per running quest. A started quest is inserted at the top. A
 * completed or reset quest has its row removed, and an accepted-state change refreshes the
 * matching rows' exclamation markers. Refresh rebuilds the rows but registers nothing.
 */
using System.Collections.Generic;
using Veltafen.Quests;
using UnityEngine;

[AddComponentMenu("Game/Quests/Started Quest List Controller")]
[RequireComponent(typeof(UIScrollList))]
public class StartedQuestListController : MonoBehaviour
{
    [SerializeField]
    private GameObject listItemPrefab;

    private UIScrollList scrollList;

    private void OnQuestAcceptedChanged(Quest quest)
    {
        UpdateExclamationForId(quest.GetData().GetId());
    }

    /// <summary>
    /// Every row with the quest id is updated, not just the first.
    /// </summary>
    private void UpdateExclamationForId(string questId)
    {
        for (int i = 0; i < scrollList.Count; i++)
        {
            var item = scrollList.GetItem(i);
            if (item.gameObject.GetComponent<StartQuestListContainer> ().GetData().QuestId == questId)
            {
                item.gameObject.GetComponent<StartQuestListContainer> ().InitExclamation ();
            }
        }
    }

    /// <summary>
    /// The search stops at the first row with the quest's id.
    /// </summary>
    private void OnQuestResetted(Quest quest)
    {
        IUIListObject objToDelete = null;
        for (int i = 0; i < scrollList.Count; i++)
        {
            StartQuestPanel.Data data = scrollList.GetItem(i).gameObject.GetComponent<StartQuestListContainer>().GetData();
            if (data.QuestId == quest.GetData().GetId())
            {
                objToDelete = scrollList.GetItem(i);
                break;
            }
        }
        scrollList.RemoveItem(objToDelete, true);
    }

    private void OnQuestCompleted(Quest q)
    {
        DeleteItemWithId(q.GetData().GetId());
    }

    /// <summary>
    /// The new row goes in at index 0 and the list scrolls back to the start, so the newest quest
    /// is visible. The arrow is only added once the tutorial is complete.
    /// </summary>
    private void OnQuestStarted(Quest q)
    {
        StartQuestPanel.Data d = q.GetStartQuestPanelData();
        IUIListObject obj = scrollList.CreateItem(listItemPrefab, 0);
        obj.gameObject.GetComponent<StartQuestListContainer>().Init(d);
        scrollList.ScrollListTo(0.0f);
        if (Game.GetManualManager().IsManualCompleted())
            CreateNewQuestArrow();
    }

    private void CreateNewQuestArrow()
    {
        // Any existing arrow with id 1000 is destroyed first, so starting several quests in a row
        // leaves one arrow.
        ManualArrow.DestroyArrow(1000);
        Vector3 startPosition = new Vector3(-840f, 450f, -25f);
        var data = new ManualArrow.ManualArrowData
        {
            ArrowId = 1000,
            NeedDestroy = true,
            Duration = 5f,
            MoveDirection = ManualArrow.ManualArrowMoveDirection.DownToUp,
            Type = ManualArrow.ArrowType.Look
        };
        ManualArrow.Create(data, startPosition);
    }

    /// <summary>
    /// When no row matches, nothing is removed.
    /// </summary>
    private void DeleteItemWithId(string questId)
    {
        IUIListObject uiToDel = null;
        for (int i = 0; i < scrollList.Count; i++)
        {
            var item = scrollList.GetItem(i);
            if (item.gameObject.GetComponent<StartQuestListContainer>().GetData().QuestId == questId)
            {
                uiToDel = item;
                break;
            }
        }

        if (uiToDel != null)
        {
            scrollList.RemoveItem(uiToDel, true);
        }
    }

    private List<StartQuestPanel.Data> GetRunningQuestDatas()
    {
        var retVal = new List<StartQuestPanel.Data>();
        foreach (Quest q in Game.GetQuestManager().GetRunningQuests())
        {
            retVal.Add(q.GetStartQuestPanelData());
        }

        return retVal;
    }

    /// <summary>
    /// All four handler components must be on this object. The rows are appended in the order
    /// GetRunningQuests returns them.
    /// </summary>
    public void Init()
    {
        scrollList = GetComponent<UIScrollList>();
        GetComponent<QuestCompletedHandler>().RegisterAction(OnQuestCompleted);
        GetComponent<QuestStartedHandler>().RegisterAction(OnQuestStarted);
        GetComponent<QuestAcceptedStateChangedHandler>().RegisterAction(OnQuestAcceptedChanged);
        GetComponent<QuestResettedHandler>().RegisterAction(OnQuestResetted);
        foreach (StartQuestPanel.Data d in GetRunningQuestDatas())
        {
            IUIListObject obj = scrollList.CreateItem(listItemPrefab);
            obj.gameObject.GetComponent<StartQuestListContainer>().Init(d);
        }
    }

    /// <summary>
    /// The list is cleared with false passed and then repopulated. The handlers registered in Init
    /// stay in place, so Refresh can be called any number of times after Init.
    /// </summary>
    public void Refresh()
    {
        scrollList.ClearList(false);
        foreach (StartQuestPanel.Data d in GetRunningQuestDatas())
        {
            IUIListObject obj = scrollList.CreateItem(listItemPrefab);
            obj.gameObject.GetComponent<StartQuestListContainer>().Init(d);
        }
    }
}
