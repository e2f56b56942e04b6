/*
 * Lets a search-screen button spend one "T003" tool to pause the search timer, passing 40 to
 * PauseTimer. A click clears tool lights, then calls StartEffect only outside the first and second
 * manual searches and only while the timer is not already paused. Without the tool in stock, a
 * purchase panel opens instead, but only when no window is showing.
 */
using UnityEngine;
using Veltafen.Data;
using Veltafen.PlayerAPI;
using Veltafen.DataResources;

/// <summary>
/// Clock tool button.
/// </summary>
[AddComponentMenu("Search/Clock Tool Button")]
public class ClockToolButton : Singleton<ClockToolButton>, IToolObject
{
	/// <summary>
	/// The TOO l_ ID.
	/// </summary>
	private const string TOOL_ID = "T003";

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		GetComponent<UIButton>().SetValueChangedDelegate((IUIObject btn) => {
			ObjectUtils.DeleteToolLights();
			
			if (!Game.GetManualManager().IsFirstSearch() && ! Game.GetManualManager().IsSecondSearch()) {
				// Skipping an already paused timer keeps a second click from spending another
				// tool.
				if (!Singleton<SearchTimer>.GetSingleton(false).IsPaused())
				{
					StartEffect();
				}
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
			Game.GetInventoryManager().GetToolManager().RemoveItem(TOOL_ID, 1);
			Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_TOOLS", 1);
			if (XCODE.GetSingleton(false)) XCODE.GetSingleton(false).SendUseToolEvent(TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel());
			
			Singleton<SearchTimer>.GetSingleton(false).PauseTimer(40f);
		}else
		{
			ToolData data = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID);
			if (!Game.GetWindowState().ExistWindows()) BuyToolPanel.Create(data);
		}
	}
}
