/*
 * Popup that grants the first reward of a newly reached achievement rank. Create spawns the prefab
 * at fixed coordinates. Init fills the text, medal, reward icon and count from the Data pair, and
 * Show registers the window and darkens the background. The button processes the reward, or
 * OnDisable does if the panel goes away first, and rewardReceived keeps it from being granted
 * twice.
 */
using UnityEngine;
using Veltafen.Achievments;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Achievments/Achievment Rank Reward Panel")]
public class AchievmentRankRewardPanel : MonoBehaviour, IPanel, IHudPanel<AchievmentRankRewardPanel.Data>  {
	
	/// <summary>
	/// Pairs the achievement with the rank data whose reward is shown; both must be set before
	/// Init, which dereferences them.
	/// </summary>
	public class Data {
		public Achievment Achievment {
			get;
			set;
		}
		
		public AchievmentRankData Rank {
			get;
			set;
		}
	}

	public const string PANEL_NAME = "ACHIEVMENT_RANK_REWARD_PANEL";
	public const float X_POS = 0;
	public const float Y_POS = 120;
	public const float Z_POS = -100;
	
	private Data rankData;

	[SerializeField]
	private SpriteText rewardText;
	
	[SerializeField]
	private SpriteBase rewardTexture;
	
	[SerializeField]
	private SpriteText rewardCountText;
	
	[SerializeField]
	private SpriteBase medalTexture;
	
	[SerializeField]
	private UIButton getRewardButton;
	
	private DarkTextureManager dark = new DarkTextureManager();
	
	/// <summary>
	/// Set by PlayerReward so the reward is processed at most once, whether the button or OnDisable
	/// fires first.
	/// </summary>
	private bool rewardReceived;
	
	/// <summary>
	/// Looks up the reward's icon by type in the matching store manager. Weapon and charge both use
	/// the diff manager, and any other type falls back to a transparent texture.
	/// </summary>
	private Texture2D GetRewardTexture(ElementReward r) {
	
		switch(r.GetRewardType()) {
			case RewardType.weapon:
				Veltafen.DataResources.DifferentData d1 = Veltafen.DataResources.Res.GetStoreResourceManager().GetDiffManager().GetData(r.GetElementId());
				return d1.GetTexture();
			case RewardType.bonus:
				Veltafen.DataResources.BonusData d2 = Veltafen.DataResources.Res.GetStoreResourceManager().GetBonusManager().GetBonus(r.GetElementId());
				return d2.GetTexture();
			case RewardType.charge:
				Veltafen.DataResources.DifferentData d3 = Veltafen.DataResources.Res.GetStoreResourceManager().GetDiffManager().GetData(r.GetElementId());
				return d3.GetTexture();
			case RewardType.food:
				Veltafen.DataResources.FoodData d4 = Veltafen.DataResources.Res.GetStoreResourceManager().GetFoodManager().GetFood(r.GetElementId());
				return d4.GetTexture();
			case RewardType.tool:
				Veltafen.DataResources.ToolData d5 = Veltafen.DataResources.Res.GetStoreResourceManager().GetToolManager().GetTool(r.GetElementId());
				return d5.GetTexture();
		}
		return TexturesHolder.GetTransparentTexture();
	}
	
	public void Init (Data initData)
	{
		rankData = initData;
		
		rewardText.Text = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("s4_achievment_reward_text"), "%name%", rankData.Achievment.Data.Name);
		medalTexture.SetTex(TexturesHolder.GetAchievmentRewardMedalTexture(rankData.Rank.Rank));
		// Only the first entry in Rewards is shown; Init assumes the list has at least one entry
		// and that it is an ElementReward.
		var r = (ElementReward)rankData.Rank.Rewards[0];
		rewardTexture.SetTex(GetRewardTexture(r));
		
		// Example: a count of 3 shows as x3.
		rewardCountText.Text = "x"+r.GetCount();
		getRewardButton.SetValueChangedDelegate(OnClose);
	}
	public void  Show(System.Action completeAction) {
		Game.GetWindowState().AddWindow(PANEL_NAME);
		
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z+1));
		
		this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => 
		{
			if (completeAction!=null) {
				completeAction();
			}
		});
		
		this.Panel().BringInForward();
	}

	public void  Hide(System.Action<object> completeAction) {
		this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => 
		{
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			
		
			if (completeAction!=null) {
				completeAction(null);
			}
			
			Destroy(gameObject);
		});
		

		this.Panel().DismissForward();
	}
	
	/// <summary>
	/// Grants the reward when the panel is disabled before the button was pressed, and removes the
	/// window entry in every case.
	/// </summary>
	private void OnDisable() {
		if (!rewardReceived) {
			PlayerReward();
		}
		Game.GetWindowState().RemoveWindow(PANEL_NAME);
	}
	
	private void PlayerReward() {
		rewardReceived = true;
		// With no Data from Init nothing is processed, yet the flag stays set.
		if (rankData!=null) {
			rankData.Rank.Rewards[0].Process();
		} 
	}
	
	private void OnClose(IUIObject btn) {
		if (rewardReceived) {
			return;
		}
		PlayerReward();
		
		Hide(null);
	}
	
	
	//Static Methods
	public static void Create(Data d) {

		GameObject gameObject = ObjectUtils.CreateGameObject(PrefabsHolder.GetAchievmentRankRewardPanelPrefab(), X_POS, Y_POS, Z_POS);
		gameObject.GetComponent<AchievmentRankRewardPanel>().Init(d);
		gameObject.GetComponent<AchievmentRankRewardPanel>().Show(null);
	}
	
	private void OnDestroy() {
		rewardText = null;
		rewardTexture = null;
		rewardCountText = null;
		medalTexture = null;
		getRewardButton = null;
		dark = null;
		
		PrefabsHolder.UnloadAchievmentRankRewardPanelPrefab();
	}
}
