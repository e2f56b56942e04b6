/*
 * Lets a search-screen button spend one "T004" tool to end the current search as a success once
 * the player confirms a dialog. A click clears tool lights and calls StartEffect outside the first
 * and second manual searches. Without the tool in stock, a purchase panel opens instead, but only
 * when no window is showing.
 */
using System;
using UnityEngine;
using Veltafen.Data;
using Veltafen.PlayerAPI;
using Veltafen.DataResources;

/// <summary>
/// Clover tool button.
/// </summary>
[AddComponentMenu("Search/Clover Tool Button")]
public class CloverToolButton : Singleton<CloverToolButton>, IToolObject
{
	/// <summary>
	/// The TOO l_ ID.
	/// </summary>
	private const string TOOL_ID = "T004";

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		GetComponent<UIButton>().SetValueChangedDelegate((IUIObject btn) => {
			ObjectUtils.DeleteToolLights();
			
			if (!Game.GetManualManager().IsFirstSearch() && ! Game.GetManualManager().IsSecondSearch()) {
				StartEffect();
			}
		});
	}

	/// <summary>
	/// Verify this instance.
	/// </summary>
	public bool Verify()
	{
		if (Game.GetPlayer().GetInventoryManager().GetToolManager().HasItem(TOOL_ID))
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Starts the effect.
	/// </summary>
	public void StartEffect()
	{

		if (Verify())
		{
			// Stock is checked before the dialog but not again on confirm, and the counter, tool
			// removal, success result and use event all happen only if the player picks the
			// positive choice.
			Action<object> yesaction = t => {
			Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_TOOLS", 1);
			Game.GetInventoryManager().GetToolManager().RemoveItem(TOOL_ID, 1);
			Singleton<SearchManager>.GetSingleton(false).EndSearch(SearchResultStatus.success, 0.01f);
			if (XCODE.GetSingleton(false)) 
				XCODE.GetSingleton(false).SendUseToolEvent(TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel());
			};

			ConfirmDialog.InitData initData = new ConfirmDialog.InitData()
			{
				DialogTitle = Localization.GetText("confirm_dialog_clover_use_title"),
				DialogText = Localization.GetText("confirm_dialog_clover_use_text"),
				DialogImage = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID).GetTexture(),
				DialogType = ConfirmDialog.DialogType.CompleteRoom,
				PositiveAction = yesaction,
				NegativeAction = null
			};
			
			// Declining does nothing, since NegativeAction is null.
			ConfirmDialog.ShowDialog(initData);
		}else
		{
			ToolData data = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID);
			if (!Game.GetWindowState().ExistWindows()) BuyToolPanel.Create(data);
		}
	}
}
