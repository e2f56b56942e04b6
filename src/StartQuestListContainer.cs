/*
 * Drives one row of the started-quest list. Init stores the quest's panel data, shows its target
 * icon (transparent if missing), sets up the list button and removes the exclamation marker once
 * the quest is accepted. A click routes by quest id and state. MQ0001 at tutorial step "ms_202"
 * and an unaccepted MQ0002 go to the manual manager. Unaccepted MQ0003 to MQ0007 open a
 * StartQuestPanel with that quest's intro action. Everything else opens a plain StartQuestPanel,
 * but only when no other window is open.
 */
using Veltafen.Quests;
using UnityEngine;

public class StartQuestListContainer : MonoBehaviour, IGameObject, IDataView<StartQuestPanel.Data>
{
    [SerializeField]
    private UIButton questInfoButton;
    [SerializeField]
    private SpriteBase questIcon;
    [SerializeField]
    private GameObject exclamation;

    private StartQuestPanel.Data data;

    public StartQuestPanel.Data GetData()
    {
        return data;
    }

    public void Init(StartQuestPanel.Data data)
    {
        this.data = data;
        // A missing icon is logged and replaced by the transparent texture, so the slot shows
        // nothing.
        if (data.TargetIcon == null)
        {
            Debug.LogError("target icon for quest: " + data.QuestId + " is null ");
            questIcon.SetTex(TexturesHolder.GetTransparentTexture());
        }
        else
        {
            questIcon.SetTex(data.TargetIcon);
        }
        // The delegate captures this data, and each Init replaces it. ResetView clears it.
        questInfoButton.SetValueChangedDelegate((IUIObject b) =>
        {
            print("Current quest id:  " + data.Quest.GetId());
            print("Current manual step: " + Game.GetManualManager().GetCurrentStep());
            // The checks run in order, so MQ0001 at any other step, and any accepted quest, falls
            // through to the plain panel.
            if (data.Quest.GetId() == "MQ0001" && Game.GetManualManager().GetCurrentStep() == "ms_202")
            {
                Game.GetManualManager().click_on_MQ0001_quest_icon(data);
            }
            else if (data.Quest.GetId() == "MQ0002" && !data.Quest.GetState().IsAccepted())
            {
                // Unlike the branches below, this one does not check for open windows before
                // handing off.
                Game.GetManualManager().tap_on_MQ0002_quest_icon_when_not_accepted(data);
            }
            else if (data.Quest.GetId() == "MQ0003" && !data.Quest.GetState().IsAccepted())
            {
                if (!Game.GetWindowState().ExistWindows())
                {                    
                    StartQuestPanel.Create(data,  Game.GetManualManager().GetMQ0003Controller().ShowMQ0003Intro);
                }
            }
            else if (data.Quest.GetId() == "MQ0004" && !data.Quest.GetState().IsAccepted())
            {
                if (!Game.GetWindowState().ExistWindows())
                {
                    StartQuestPanel.Create(data, Game.GetManualManager().GetMQ0004Controller().ShowMQ0004Intro);                   
                }
            }
            else if (data.Quest.GetId() == "MQ0005" && !data.Quest.GetState().IsAccepted())
            {
                if (!Game.GetWindowState().ExistWindows())
                {
                    StartQuestPanel.Create(data, (Game.GetManualManager().GetMQ0005Controller().ShowMQ0005Intro));
                }
            }
            else if (data.Quest.GetId() == "MQ0006" && !data.Quest.GetState().IsAccepted())
            {
                if (!Game.GetWindowState().ExistWindows())
                {
                    StartQuestPanel.Create(data, (Game.GetManualManager().GetMQ0006Controller().ShowMQ0006Intro));
                }
            }
            else if (data.Quest.GetId() == "MQ0007" && !data.Quest.GetState().IsAccepted())
            {
                if (!Game.GetWindowState().ExistWindows())
                {
                    StartQuestPanel.Create(data, (Game.GetManualManager().GetMQ0007Controller().ShowIntro));
                }
            }

            else
            {
                if (!Game.GetWindowState().ExistWindows())
                {
                    StartQuestPanel.Create(data);
                }
            }
            
                // The button animation is reset after every click, including when no panel was
                // opened.
                questInfoButton.GetComponent<QuestListButton>().ResetAnimation();
            
        });
        questInfoButton.GetComponent<QuestListButton>().Init(data.Quest);
        InitExclamation();
    }

    /// <summary>
    /// Re-enabling the row repeats the accepted check only after Init has set data. The marker is
    /// destroyed and nulled rather than hidden, so nothing in this class brings it back.
    /// </summary>
    private void OnEnable()
    {
        if (data != null)
        {

            if (data.Quest.GetState().IsAccepted())
            {
                if (exclamation)
                {
                    GetComponent<UIListItemContainer>().RemoveChild(exclamation);

                    Destroy(exclamation);
                    exclamation = null;
                }
            }

        }
    }

    /// <summary>
    /// This is called from Init and by the list controller when a quest's accepted state changes.
    /// </summary>
    public void InitExclamation()
    {
        bool questAccepted = data.Quest.GetState().IsAccepted();
        if (questAccepted)
        {
            if (exclamation)
            {
                GetComponent<UIListItemContainer>().RemoveChild(exclamation);
                Destroy(exclamation);
                exclamation = null;
            }
        }
    }

    /// <summary>
    /// ResetView clears the click handler and blanks the icon, but it leaves data and the marker as
    /// they are.
    /// </summary>
    public void ResetView()
    {
        questInfoButton.SetValueChangedDelegate(null);
        questIcon.SetTex(TexturesHolder.GetTransparentTexture());
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
