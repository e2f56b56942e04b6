/*
 * Modal window that shows and grants a completed quest's silver and experience rewards. Create
 * instantiates the prefab, Init fills the nested Controls, and Show registers PANEL_NAME in the
 * window state and adds a dark backdrop before the bring-in transition. The take button grants the
 * rewards and calls Hide, which unregisters the window, removes the backdrop and destroys the
 * object once the dismiss transition ends. Because the window stays registered until then, code
 * that waits for ExistWindows() to clear opens nothing over it.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Quests;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Quests/Side Quest Reward Panel")]
public class SideQuestRewardPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<Quest>
{
    /// <summary>
    /// Key for the AddWindow and RemoveWindow pair in Show and Hide.
    /// </summary>
    public const string PANEL_NAME = "SIDE_QUEST_REWARD_PANEL";

    [Serializable]
    public class Controls : BaseViewControls<Quest>
    {
        public SpriteText questName;
        public SpriteText rewardText;
        public SpriteText silverCount;
        public SpriteText expCount;
        public UIButton takeButton;
        public SpriteText expModText;
        public SpriteText silverModText;
        
        public override void Init(Quest data, IGameObject parent)
        {
            base.Init(data, parent);
            questName.Text = data.GetData().GetName();
            String text = TextUtils.ReplaceVar(Localization.GetText("side_quest_completed_reward_text"), "%quest%", data.GetData().GetName());
            rewardText.Text = text;

            // Expects the quest to carry both a silver reward and an exp reward, since both are
            // cast directly.
            int silverC = ((SilverReward)data.GetRewardsManager().GetReward(RewardType.silver)).GetCount();
            int expC = ((ExpReward)data.GetRewardsManager().GetReward(RewardType.exp)).GetCount();

            silverCount.Text = silverC.ToString();
            expCount.Text = expC.ToString();

            //reward plus premium
            int expMod = GamePlay.GetExpBonusModifiedValue(expC) - expC;
            int silverMod = GamePlay.GetSilverBonusModifiedValue(silverC) - silverC;

            if (expMod != 0)
            {
                // The sign is chosen separately and joined to the absolute value, so a negative
                // modifier reads "-10" rather than "--10".
                expModText.Text = (expMod > 0 ? "+" : "-")+Math.Abs(expMod);
                if (expMod > 0)
                {
                    expModText.SetColor(new Color(18.0f / 255, 57.0f / 255, 18.0f / 255, 1));
                }
                else
                {
                    expModText.SetColor(new Color(1, 0, 0, 1));
                }
            }
            else
            {
                expModText.Text = String.Empty;
                // With no modifier line, the count is moved down 14 units.
                expCount.transform.localPosition = new Vector3(expCount.transform.localPosition.x,
                                             expCount.transform.localPosition.y - 14,
                                             expCount.transform.localPosition.z);
            }
            if (silverMod != 0)
            {
                if (silverMod > 0)
                {
                    silverModText.Text = "+" + Math.Abs(silverMod);
                    silverModText.SetColor(new Color(18.0f / 255, 57.0f / 255, 18.0f / 255, 1));
                }
                else
                {
                    silverModText.Text = "-" + Math.Abs(silverMod);
                    silverModText.SetColor(new Color(1, 0, 0, 1));
                }
            }
            else
            {
                silverModText.Text = String.Empty;
                silverCount.transform.localPosition = new Vector3(silverCount.transform.localPosition.x,
                                             silverCount.transform.localPosition.y - 14,
                                             silverCount.transform.localPosition.z);
            }
            // The take button is wired here, and the Quest argument of Init becomes the data used
            // by OnTake.
            takeButton.SetValueChangedDelegate(OnTake);
        }

        public override void Reset()
        {
        }

        void OnTake(IUIObject btn)
        {
            // The delegate is cleared first, so a second press during the dismiss transition
            // cannot process the rewards again.
            takeButton.SetValueChangedDelegate(null);
            data.GetRewardsManager().Process();
            // MQ0001 also tells the manual manager that its reward window was closed.
            if (data.GetId() == "MQ0001")
            {
                Game.GetManualManager().click_button_close_on_quest_MQ0001_reward_window();
            }
            // parent is the panel that passed itself to Init, so this hides the panel that owns
            // these controls.
            parent.GetGameObject().GetComponent<SideQuestRewardPanel>().Hide(null);
        }
    }

    public Controls controls;

    private Quest targetQuest;

    #region IHudPanel implementation

    public void Init (Quest initData)
    {
        targetQuest = initData;
        controls.Init(initData, this);
    }
    
    /// <summary>
    /// Created in Show and destroyed in Hide's transition callback.
    /// </summary>
    private DarkTextureManager dark = new DarkTextureManager();
    
    public void Show (Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        // The backdrop sits 1 unit behind the panel on z, centred on screen.
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
            // The MQ0001 notice is sent only after the show transition ends.
            if (targetQuest != null && targetQuest.GetId() == "MQ0001")
            {
                Game.GetManualManager().quest_MQ0001_reward_window_did_showed();
            }
        });
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }
        this.Panel().BringInForward();
    }

    public void Hide (Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate((p, t) =>
            {
                // The window is unregistered only after the dismiss transition ends, so any window
                // that waits for this one opens after it has fully gone.
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();
                if (completeAction != null)
                {
                    completeAction(null);
                }
                GameObject.Destroy(this.gameObject);
            });
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayQuestFinish();
        }
        this.Panel().DismissForward();
    }
    #endregion

    public GameObject GetGameObject()
    {
        return this.gameObject;
    }

    
    public static void Create(Quest quest)
    {
        // Instantiated at a fixed position (0, 120, -30), then initialized and shown straight
        // away.
        GameObject qrp = (GameObject)GameObject.Instantiate(PrefabsHolder.GetSideQuestRewardPanelPrefab(), new Vector3(0f, 120f, -30f), Quaternion.identity);
        qrp.GetComponent<SideQuestRewardPanel>().Init(quest);
        qrp.GetComponent<SideQuestRewardPanel>().Show(null);
    }

    private void OnDestroy()
    {
        controls.questName = null;
        controls.rewardText = null;
        controls.silverCount = null;
        controls.expCount = null;
        controls.takeButton = null;
        controls.expModText = null;
        controls.silverModText = null;
        controls = null;
        dark = null;
        // The prefab is unloaded when the panel is destroyed.
        PrefabsHolder.UnloadSideQuestRewardPanelPrefab();
    }
}
