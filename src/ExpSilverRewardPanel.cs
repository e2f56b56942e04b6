/*
 * Create instantiates the panel prefab, fills its texts from Data through Init and then shows it.
 * The take button's handler processes both rewards, saves the game and hides the panel.
 */
using UnityEngine;

/// <summary>
/// The reward of a mini-story: its text with the exp and silver it gives; the take button grants
/// both and closes the panel.
/// </summary>
[AddComponentMenu("MS/Exp Silver Reward Panel")]
public class ExpSilverRewardPanel : BasePanel<ExpSilverRewardPanel.Data>
{
    public class Data
    {
        public string Text { get; set; }
        public SilverReward SilverReward { get; set; }
        public ExpReward ExpReward { get; set; }
    }

    [SerializeField] SpriteText rewardText;
    [SerializeField] SpriteText silverCount;
    [SerializeField] SpriteText expCount;
    [SerializeField] UIButton takeButton;

    public override string GetPanelName()
    {
        return "EXP_SILVER_REWARD_PANEL";
    }

    public override void Init(Data initData)
    {
        base.Init(initData);
        rewardText.Text = initData.Text;
        silverCount.Text = initData.SilverReward.GetCount().ToString();
        expCount.Text = initData.ExpReward.GetCount().ToString();
        takeButton.SetValueChangedDelegate(btn =>
        {
            // Clearing the delegate first means a second tap before the panel is gone cannot
            // process the rewards again.
            takeButton.SetValueChangedDelegate(null);
            GetPanelData().SilverReward.Process();
            GetPanelData().ExpReward.Process();
            // Saving right after both Process calls stores the granted exp and silver before the
            // panel hides.
            Game.Save();
            Hide(null);
        });
    }

    public static void Create(Data data)
    {
        GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetExpSilverRewardPanelPrefab(), 0f, 120f, -60f);
        go.GetComponent<ExpSilverRewardPanel>().Init(data);
        go.GetComponent<ExpSilverRewardPanel>().Show(null);
    }
}
