/*
 * A panel that shows one texture and a close button. Create instantiates the prefab, fills it from
 * Data and then shows it. The close button hides the panel, passing Data.CloseAction to Hide.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("MS/Item Panel")]
public class MSItemPanel : BasePanel<MSItemPanel.Data> 
{
	[SerializeField]
	SpriteBase texSprite;
	[SerializeField]
	UIButton closeButton;

	public override string GetPanelName()
	{
		return "MS_ITEM_PANEL";
	}

	public override void Init (Data initData)
	{
		base.Init(initData);

		texSprite.SetTex(GetPanelData().Tex);
		// GetPanelData is read when the button is pressed, not now, so CloseAction is whatever the
		// stored data holds at that moment.
		closeButton.SetValueChangedDelegate((b) => Hide(GetPanelData().CloseAction));
	}

	public static void Create(MSItemPanel.Data d)
	{
		var panel = ObjectUtils.CreateGameObject(PrefabsHolder.GetMSItemPanelPrefab(), 0f, 120f, -60f);
		panel.GetComponent<MSItemPanel>().Init(d);
		panel.GetComponent<MSItemPanel>().Show(null);
	}

	public class Data
	{
		public Texture2D Tex { get; set; }
		public Action<object> CloseAction { get; set; }
	}
}
