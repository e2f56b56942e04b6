/*
 * Shows a modal panel for a fully gathered story collection, with its collected-state texture and
 * a localized text. Create instantiates and shows it, and both the ok and close buttons run one
 * handler. That handler starts pending quests and hides the panel. Once the dismiss transition
 * ends, the StoryCollectionPanel for the same collection id is opened.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Quests/Full Story Collection Panel")]
[RequireComponent(typeof(UIPanel))]
public class FullStoryCollectionPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<StoryCollectionData> 
{
	public const string PANEL_NAME = "FULL_STORY_COLLECTION_PANEL";

	[Serializable] 
	public class Controls : BaseViewControls<StoryCollectionData>
	{
        public SpriteText collectionText;
        public SpriteBase collectionTexture;
		public UIButton okButton;
        public UIButton closeButton;
		
		public override void Init(StoryCollectionData data, IGameObject parent)
		{
			base.Init(data, parent);
		
            collectionText.Text = Localization.GetText("full_sc_text");
            // The image uses the collected texture from the collection's story panel textures.
            collectionTexture.SetTex(data.GetStoryPanelCollectionTextures().GetCollectedTexture());

			okButton.SetValueChangedDelegate(OnOk);
            // Close behaves like ok, so either button leads to the follow-up panel.
            closeButton.SetValueChangedDelegate(OnOk);
		}

		private void OnOk(IUIObject btn)
        {
            Game.GetQuestManager().RunNotStartedQuests();
			// StoryCollectionPanel is created in the hide callback, after this panel is
			// unregistered and its darkening layer destroyed.
			parent.GetGameObject().GetComponent<FullStoryCollectionPanel>().Hide(delegate(object t) {
                StoryCollectionPanel.Create(data.GetId());
			});
		}
		
        /// <summary>
        /// Blanks the text and puts a transparent texture on the image.
        /// </summary>
        public override void Reset() 
        {
            ObjectUtils.SetEmptySpriteTexts(collectionText);
            collectionTexture.SetTex(TexturesHolder.GetTransparentTexture());
        }
	}
	
	public Controls controls;
	
	private DarkTextureManager dark = new DarkTextureManager();

	public void Init(StoryCollectionData initData)
	{
		controls.Init(initData, this);
	}

    public void Show(Action completeAction)
	{
        Game.GetWindowState().AddWindow(PANEL_NAME);
		
        // The darkening layer sits one unit further along z than the panel.
        dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1.0f));
		
		this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
	       if(completeAction != null) {
				completeAction();
			} 
	   });
		
		if(Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
		}

		// Transitions are started by name on the UIPanel, so these names must match transitions
		// defined on the panel.
		this.GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}

	public void Hide(Action<object> completeAction)
	{
		// The window stays registered until the dismiss transition ends; then the callback runs
		// and the GameObject is destroyed.
		this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			dark.Destroy();
			
			if(completeAction != null) {
				completeAction(null);
			}
			
			Destroy(this.gameObject);
		});
	
		if(Singleton<SoundManager>.GetSingleton(false))
		{
            Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
		}

        this.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	public static void Create(StoryCollectionData data)
	{
		// Spawned at (0, 120, -45), the same position ObjectivePanel uses.
		GameObject obj = (GameObject)MonoBehaviour.Instantiate(
			PrefabsHolder.GetFullStoryCollectionPanelPrefab(), 
			new Vector3(0,120,-45), 
			Quaternion.identity
			);
		
		obj.GetComponent<FullStoryCollectionPanel>().Init(data);
		obj.GetComponent<FullStoryCollectionPanel>().Show(null);
	}
}
