/*
 * Shows a quest's name, text, hint, exp and silver rewards and target icon, all taken from a Data
 * object. The accept button marks the quest accepted, notifies the tutorial for MQ0001 at
 * "ms_203", and hides the panel, passing along the data's CloseAction. For quest types the target
 * manager accepts, and for manual quests MQ0002 to MQ0008, a show-target button accepts the quest,
 * hides the panel, shows the target and then runs CloseAction. For other quests that button is
 * turned off and the accept button moves down. Level quests get the required level appended to the
 * hint and their rewards hidden.
 */
using System;
using Veltafen.Quests;
using UnityEngine;

public class StartQuestPanel : BasePanel<StartQuestPanel.Data>
{
    [SerializeField]
    private SpriteText questNameText;
    [SerializeField]
    private UIListItemContainer textContainer;
    [SerializeField]
    private SpriteText questHintText;
    [SerializeField]
    private SpriteText expCountText;
    [SerializeField]
    private SpriteText silverCountText;
    [SerializeField]
    private UIButton acceptButton;
    [SerializeField]
    private SpriteBase targetIcon;
    [SerializeField]
    private UIButton showTargetButton;
    [SerializeField]
    private GameObject rewardsParent;

    /// <summary>
    /// This static prefab cache is filled through GetStartQuestPanelPrefab and cleared in
    /// OnDestroy, so it may be loaded again after a panel is destroyed.
    /// </summary>
    private static GameObject startQuestPanelPrefab;

    public class Data
    {
        public string QuestId { get; set; }
        public string QuestName { get; set; }
        public string QuestText { get; set; }
        public string QuestHint { get; set; }
        public int SilverRewardCount { get; set; }
        public int ExpRewardCount { get; set; }
        public Texture2D TargetIcon { get; set; }
        public Quest Quest { get; set; }
        /// <summary>
        /// Each handler takes CloseAction and nulls the field, so a single panel never invokes it
        /// twice.
        /// </summary>
        public Action<object> CloseAction { get; set; }
    }

    public override string GetPanelName()
    {
        return "START_QUEST_PANEL";
    }

    public override void Init(Data initData)
    {
        base.Init(initData);

        Data showData = GetPanelData();

        questNameText.Text = showData.QuestName;
        textContainer.Text = showData.QuestText;
        questHintText.Text = showData.QuestHint;
        // When a player_level_ge condition exists, " " + level + "." is appended. For example, a
        // hint "Reach level" with level 5 becomes "Reach level 5.".
        if (GetPanelData().Quest.GetData().GetQuestType() == QuestType.levelly)
        {
            if (showData.Quest.GetCompleteManager().GetConditionOfType(ConditionType.player_level_ge) != null)
                questHintText.Text +=
                    " " +
                    ((PlayerLevelGECondition) showData.Quest.GetCompleteManager().GetConditionOfType(ConditionType.player_level_ge)).GetLevel() +
                    ".";
        }
        expCountText.Text = showData.ExpRewardCount.ToString();
        silverCountText.Text = showData.SilverRewardCount.ToString();
        if (showData.TargetIcon == null)
            targetIcon.SetTex(TexturesHolder.GetTransparentTexture());
        else
            targetIcon.SetTex(showData.TargetIcon);
        
        // The quest is accepted first, then the tutorial is notified, then CloseAction is detached
        // before Hide receives it.
        acceptButton.SetValueChangedDelegate((IUIObject b) =>
        {
            SetQuestAccepted();

            if (showData.Quest.GetId() == "MQ0001" && Game.GetManualManager().GetCurrentStep() == "ms_203")
            {
                Game.GetManualManager().click_on_accept_quest_button();
            }


            //close accept quest panel
            Action<object> act = initData.CloseAction;
            initData.CloseAction = null;
            Hide(act);
        });
        InitShowTargetButton();
        // Level quests keep the reward texts set above, but their reward group is deactivated.
        if (GetPanelData().Quest.GetData().GetQuestType() == QuestType.levelly) {
            rewardsParent.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Setting the flag only when it is not already set keeps repeated presses from setting it
    /// again.
    /// </summary>
    public void SetQuestAccepted()
    {
        if (!GetPanelData().Quest.GetState().IsAccepted())
        {
            GetPanelData().Quest.SetAccepted(true);
        }
    }

    /// <summary>
    /// Both overloads place the panel at (0, 120, -30) and run Init before Show. This one shows
    /// with no callback.
    /// </summary>
    public static void Create(Data d)
    {
        GameObject go = ObjectUtils.CreateGameObject(GetStartQuestPanelPrefab(), 0.0f, 120.0f, -30.0f);
        go.GetComponent<StartQuestPanel>().Init(d);
        go.GetComponent<StartQuestPanel>().Show(null);
    }

    /// <summary>
    /// The showAction is handed to Show; the list row uses it to start a quest's intro.
    /// </summary>
    public static void Create( Data d, Action showAction)
    {
        GameObject go = ObjectUtils.CreateGameObject(GetStartQuestPanelPrefab(), 0.0f, 120.0f, -30.0f);
        go.GetComponent<StartQuestPanel>().Init(d);
        go.GetComponent<StartQuestPanel>().Show(showAction);
    }

    public static GameObject GetStartQuestPanelPrefab()
    {
        Utils.LoadPrefab(ref startQuestPanelPrefab, "Panels/StartQuestPanel");
        return startQuestPanelPrefab;
    }

    /// <summary>
    /// The panel's name is removed from the window state whenever it is disabled.
    /// </summary>
    private void OnDisable()
    {
        Game.GetWindowState().RemoveWindow(GetPanelName());
    }

    /// <summary>
    /// There are three outcomes: a target button for quest types the target manager accepts, a
    /// target button for the listed manual quests, and otherwise no target button, with the accept
    /// button moved down to (0, -380).
    /// </summary>
    private void InitShowTargetButton()
    {
        QuestType type = GetPanelData().Quest.GetData().GetQuestType();
        var panelData = GetPanelData();
        if (QuestTargetManager.GetSingleton().IsValidQuestType(type))
        {
            showTargetButton.SetValueChangedDelegate((IUIObject btn) =>
            {
                SetQuestAccepted();
                // The target is shown and CloseAction run only in the Hide callback, after the
                // quest has already been accepted.
                Hide((object t) =>
                {
                    
                    QuestTargetManager.GetSingleton().ShowTarget(GetPanelData().Quest);
                    if (panelData != null && panelData.CloseAction != null)
                    {
                        panelData.CloseAction(null);
                        panelData.CloseAction = null;
                    }
                    
                        
                }); });
        }
        else if (type == QuestType.manual)
        {
            Quest tQuest = GetPanelData().Quest;            
            if (tQuest.GetId() == "MQ0002" || tQuest.GetId() == "MQ0003" || tQuest.GetId() == "MQ0004" ||
                tQuest.GetId() == "MQ0005" || tQuest.GetId() == "MQ0006" || tQuest.GetId() == "MQ0007" ||
                tQuest.GetId() == "MQ0008")
            {
                // The quest captured before the button is pressed is the one whose target is
                // shown.
                showTargetButton.SetValueChangedDelegate((IUIObject b) => { SetQuestAccepted(); Hide((object t) =>
                    {
                        QuestTargetManager.GetSingleton().ShowTarget(tQuest);
                        if (panelData != null && panelData.CloseAction != null)
                        {
                            panelData.CloseAction(null);
                            panelData.CloseAction = null;
                        }
                          
                    }); });
            }
            else
            {
                showTargetButton.gameObject.SetActiveRecursively(false);
                acceptButton.transform.localPosition = new Vector3(0.0f, -380.0f, -0.2f);
            }
        }
        else
        {
            showTargetButton.gameObject.SetActiveRecursively(false);
            acceptButton.transform.localPosition = new Vector3(0.0f, -380.0f, -0.2f);
        }
    }

    /// <summary>
    /// Clearing the static prefab here affects every later Create, which has to load it again.
    /// </summary>
    private void OnDestroy()
    {
        questNameText = null;
        textContainer = null;
        questHintText = null;
        expCountText = null;
        silverCountText = null;
        acceptButton = null;
        targetIcon = null;
        showTargetButton = null;
        rewardsParent = null;
        startQuestPanelPrefab = null;
    }
}
