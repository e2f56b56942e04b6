/*
 * Shows the quest owner's icon as a HUD panel and then opens a quest dialog with the quest's start
 * or final text. Create instantiates the prefab only when no window named PANEL_NAME is
 * registered, calls Init, then Show. Show registers that window name, so a second Create is
 * ignored until Hide removes it. Hide removes the name in its transition callback and destroys the
 * object; OnDestroy then unloads the prefab.
 */
using UnityEngine;
using Veltafen.Quests;

[AddComponentMenu("Quests/Quest Owner Panel")]
public class QuestOwnerPanel : Singleton<QuestOwnerPanel>, IPanel, IHudPanel<QuestOwnerPanel.InitData>
{
    public const string PANEL_NAME = "QUEST_OWNER_PANEL";
    public SpriteBase ownerIcon;

    /// <summary>
    /// Holds the data passed to Init and stays null until Init runs, so OnQuestDialogCompleted must
    /// not be called before Init.
    /// </summary>
    QuestOwnerPanel.InitData targetQuest = null;

    public class InitData
    {
        public Quest Quest { get; set; }
        public QuestOwnerPanelType PanelType { get; set; }
    }

    public void Init(QuestOwnerPanel.InitData initData)
    {
        targetQuest = initData;
        // Dereferences the quest, its data and its owner in one chain, so initData and its Quest
        // must be non-null.
        ownerIcon.SetTex(targetQuest.Quest.GetData().GetOwner().GetTexture());
    }

    public void Show(System.Action completeAction)
    {
        // The name is registered before the transition starts, which is what makes Create skip a
        // second panel while this one is showing.
        Game.GetWindowState().AddWindow(QuestOwnerPanel.PANEL_NAME);
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(System.Action<object> completeAction)
    {
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            // The window name is removed only inside this callback, so Create keeps refusing new
            // panels until the dismiss transition's callback has run.
            Game.GetWindowState().RemoveWindow(QuestOwnerPanel.PANEL_NAME);

            if (completeAction != null)
            {
                completeAction(null);
            }

            GameObject.Destroy(gameObject);
        });
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public static void Create(Quest quest, QuestOwnerPanelType type)
    {
        // Guards against stacking: with the name already registered, the call does nothing and the
        // quest dialog is not opened.
        if (!Game.GetWindowState().ExistWindow(QuestOwnerPanel.PANEL_NAME))
        {
            GameObject panel = (GameObject)Instantiate(PrefabsHolder.GetQuestOwnerPanelPrefab(), new Vector3(-5000, -5000, -40), Quaternion.identity);
            panel.GetComponent<QuestOwnerPanel>().Init(new QuestOwnerPanel.InitData {Quest = quest, PanelType = type });
            // The dialog panel is created only from Show's completion callback, so it appears
            // after this panel has been registered.
            panel.GetComponent<QuestOwnerPanel>().Show(() =>
                {
                        GameObject qdObj = (GameObject)Instantiate(PrefabsHolder.GetQuestDialogPanelPrefab(), new Vector3(-5000, -5000, -30), Quaternion.identity);

                        if (type == QuestOwnerPanelType.StartQuest) {
                            // Init runs inside the dialog's Show callback, so the split sentences
                            // are set after that Show call, not before it.
                            qdObj.GetComponent<QuestDialogPanel>().Show(() => {
                                qdObj.GetComponent<QuestDialogPanel>().Init(TextUtils.SplitOnSentences(quest.GetData().GetStartTopic(), 250));
                            });
                        }
                        else {
                            MonoBehaviour.print("final topic: " + quest.GetData().GetFinalTopic());
                            qdObj.GetComponent<QuestDialogPanel>().Show(() => {
                                qdObj.GetComponent<QuestDialogPanel>().Init(TextUtils.SplitOnSentences(quest.GetData().GetFinalTopic(), 250));
                            });
                        }
                });
        }
    }

    public void OnQuestDialogCompleted()
    {
        // Only CompleteQuest panels open the objective panel, and only if no window named
        // "OBJECTIVE_PANEL" is registered.
        if (targetQuest.PanelType == QuestOwnerPanelType.CompleteQuest)
        {
            if (!Game.GetWindowState().ExistWindow("OBJECTIVE_PANEL"))
            {
                ObjectivePanel.Create(this.targetQuest.Quest);
            }
        }
    }

    void OnDestroy()
    {
        ownerIcon = null;
        // Releases the prefab that Create loaded, which is why the icon reference is dropped
        // first.
        PrefabsHolder.UnloadQuestOwnerPanelPrefab();
    }
}
