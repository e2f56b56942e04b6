/*
 * Shows a modal reward window for a quest whose objective is finding a collection element, and
 * pays the quest's rewards when the take button is pressed. Create instantiates the prefab, Init
 * fills the serialized Controls from the quest, and Show registers the window, places a darkening
 * layer and plays the bring-in transition. The take handler processes the rewards and calls Hide.
 * When the dismiss transition ends, Hide unregisters the window, removes the darkening layer and
 * destroys the GameObject.
 */
using UnityEngine;
using System;
using Veltafen.Quests;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Quests/Find Collection Element Reward Window")]
public class FindCollectionElementRewardWindow : MonoBehaviour, IPanel, IGameObject, IHudPanel<Quest> 
{
	/// <summary>
	/// Key under which the window is added to and removed from the game window state; Show and Hide
	/// must use the same value.
	/// </summary>
	public const string PANEL_NAME = "FIND_COLLECTION_ELEMENT_REWARD_WINDOW";

	[Serializable] 
	public class Controls : BaseViewControls<Quest>
	{
		public SpriteText questName;
		public SpriteText panelText;
		public SpriteText silverCount;
        public SpriteText expCount;
		public SpriteBase collectionElementIcon;
        public UIButton takeButton;
        public SpriteText expModText;
        public SpriteText silverModText;
		
		public override void Init(Quest data, IGameObject parent)
		{
			base.Init(data, parent);
			
			questName.Text = data.GetData().GetName();

            // The element comes from the quest objective's element id, and the same data supplies
            // both the text and the icon below.
            Veltafen.DataResources.CollectionElementData colElemData = Veltafen.DataResources.Res.GetCollectionDataManager().GetCollectionElementData(data.GetData().GetObjective().GetData().GetElementId());

            string panelString = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("find_collection_element_reward_text"), "%element%", colElemData.GetName() );
            panelText.Text = panelString;

            // Both rewards are looked up by type and cast; a quest lacking either makes GetReward
            // return null and GetCount throw.
            this.silverCount.Text = ((SilverReward)data.GetRewardsManager().GetReward(RewardType.silver)).GetCount().ToString();
            this.expCount.Text = ((ExpReward)data.GetRewardsManager().GetReward(RewardType.exp)).GetCount().ToString();


            collectionElementIcon.SetTex(colElemData.GetTexture());

            // Bonus difference is the modified value minus the base; base 100 exp modified to 120
            // shows "+20" in dark green, modified to 90 shows "-10" in red.
            int expMod = GamePlay.GetExpBonusModifiedValue(((ExpReward)data.GetRewardsManager().GetReward(RewardType.exp)).GetCount()) - ((ExpReward)data.GetRewardsManager().GetReward(RewardType.exp)).GetCount();
            int silverMod = GamePlay.GetSilverBonusModifiedValue(((SilverReward)data.GetRewardsManager().GetReward(RewardType.silver)).GetCount()) - ((SilverReward)data.GetRewardsManager().GetReward(RewardType.silver)).GetCount();


            if(expMod != 0)
            {
                expModText.Text = (expMod > 0 ? "+" : "-") + Math.Abs(expMod);
                if(expMod > 0)
                {
                    expModText.SetColor(new Color(0.07058824f, 0.22352941f, 0.07058824f));
                }
                else
                {
                    expModText.SetColor(new Color(1, 0, 0));
                }
                
            }
            else
            {
                // With no bonus the modifier label is blank and the count label moves down 14
                // units.
                expModText.Text = string.Empty;
                expCount.transform.localPosition = new Vector3(expCount.transform.localPosition.x, expCount.transform.localPosition.y - 14, expCount.transform.localPosition.z);
            }

            if(silverMod != 0)
            {
                if(silverMod > 0)
                {
                    silverModText.Text = "+" + Math.Abs(silverMod);
                    silverModText.SetColor(new Color(0.07058824f, 0.22352941f, 0.07058824f));
                }
                else
                {
                    silverModText.Text = "-" + Math.Abs(silverMod);
                    silverModText.SetColor(new Color(1, 0, 0));
                }
                
            }
            else
            {
                silverModText.Text = string.Empty;
                silverCount.transform.localPosition = new Vector3(silverCount.transform.localPosition.x, silverCount.transform.localPosition.y - 14, silverCount.transform.localPosition.z);
            }

            takeButton.SetValueChangedDelegate(OnTake);
		}
	
        public override void Reset() 
        {

        }

		private void OnTake(IUIObject btn)
        {
            // Clearing the delegate first keeps a second press during the dismiss transition from
            // processing the rewards again.
            takeButton.SetValueChangedDelegate(null);
            data.GetRewardsManager().Process();

			// Controls is a plain serializable class, so the window component is reached through
			// the parent's GameObject.
			parent.GetGameObject().GetComponent<FindCollectionElementRewardWindow>().Hide(null);
		}
	}

	public Controls controls;

	/// <summary>
	/// The darkening layer is created in Show and destroyed in the Hide transition callback.
	/// </summary>
	private DarkTextureManager dark = new DarkTextureManager();

	public void Init(Quest initData)
	{
		controls.Init(initData, this);
	}

	public void Show(Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);
		
		// The layer is centred one unit further along z than the panel, e.g. a panel at z -30 puts
		// it at -29.
		dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1.0f));
		
		// Registered before the transition starts so completeAction runs when the bring-in
		// transition ends; null is allowed.
		this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
	       if(completeAction != null) {
				completeAction();
			} 
	   });
		
		// Sound plays only when the SoundManager lookup yields an instance, so the window also
		// works without one.
		if(Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
		}

		this.Panel().BringInForward();
	}

	public void Hide(Action<object> completeAction)
	{
		// Cleanup waits for the end of the dismiss transition, so the window stays registered and
		// darkened while it animates out; the GameObject is destroyed after completeAction
		// returns.
		this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			dark.Destroy();
			
			if(completeAction != null) {
				completeAction(null);
			}
			
			Destroy(this.gameObject);
		});
	
		if(Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayQuestFinish();
		}

        this.Panel().DismissForward();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	public static void Create(Quest quest)
	{
		// Spawned at the fixed position (0, 120, -30); Init comes before Show so the controls are
		// filled before the panel appears.
		GameObject obj = (GameObject)MonoBehaviour.Instantiate(
			PrefabsHolder.GetFindCollectionElementPanelPrefab(), 
			new Vector3(0,120,-30), 
			Quaternion.identity
			);
		
		obj.GetComponent<FindCollectionElementRewardWindow>().Init(quest);
		obj.GetComponent<FindCollectionElementRewardWindow>().Show(null);
	}
}
