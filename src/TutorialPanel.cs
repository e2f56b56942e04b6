/*
 * Builds and shows the tutorial panel. Create instantiates the cached prefab, Init fills in the
 * silver, gold and text fields and binds both close buttons, and then Show displays the panel. The
 * small close button gives rewards and starts a quest, while the large one only hides the panel
 * and passes on the caller's close action.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Tutorial/Tutorial Panel")]
public class TutorialPanel : BasePanel<TutorialPanel.Data>
{
	[SerializeField]
	private UIListItemContainer textContainer;
	
	[SerializeField]
	private SpriteText stSilverCount;
	[SerializeField]
	private SpriteText stGoldCount;
	
	[SerializeField]
	private UIButton btnClose;
	[SerializeField]
	private UIButton btnCloseSmall;
	
	public class Data
	{
		public Data()
		{
		}

		public string TutorialText { get; set; }
		public int SilverCount { get; set; }
		public int GoldCount { get; set; }
		public Action<object> CloseAction { get; set; }
	}
	
	public override void Init(Data initData)
	{
		// Runs first, because the counts below are read back through GetPanelData.
		base.Init(initData);
		
		stSilverCount.Text = GetPanelData().SilverCount.ToString();
		stGoldCount.Text = GetPanelData().GoldCount.ToString();
		
		btnClose.SetValueChangedDelegate(OnCloseBtn);
		btnCloseSmall.SetValueChangedDelegate(OnSmallClose);
		
		textContainer.Text = initData.TutorialText;
	}
	
	public override string GetPanelName()
	{
		return "TUTORIAL_PANEL_AA";
	}
	
	void OnSmallClose(IUIObject btn)
	{
		Game.GetPlayerLocationsManager().UpdateLockedLocations();
		Game.GetPlayerStats().AddGold(5);
		Game.GetQuestManager().ForceRunQuest("Q0001");
	
		// Hides with no callback, so the CloseAction given in Data does not run on this path.
		Hide(null);
	}
	
	void OnCloseBtn(IUIObject btn)
	{
		Hide(GetPanelData().CloseAction);
	}
	
	/// <summary>
	/// A static cache shared by all panels, passed by reference to Utils.LoadPrefab.
	/// </summary>
	static GameObject prefab;
	public static GameObject GetPrefab()
	{
		Utils.LoadPrefab(ref prefab, "Panels/TutorialPanel");
		return prefab;
	}
	
	public static GameObject Create(Data pdata)
	{
		var prefab = ObjectUtils.CreateGameObject(GetPrefab(), 0f, 120f, -30f);
		// Init runs before Show, so the fields and button handlers are set before the panel
		// appears.
		prefab.GetComponent<TutorialPanel>().Init(pdata);
		prefab.GetComponent<TutorialPanel>().Show(null);
		return prefab;
	}
}
