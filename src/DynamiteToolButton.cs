/*
 * Lets a search-screen button spend one "T002" tool to explode, one after another, the searchable
 * objects that SearchManager returns for the argument 3. Without the tool in stock, a purchase
 * panel opens, but only when no window is showing. CreateToolLight adds a light with id 2 above
 * the button only if none exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.PlayerAPI;
using Veltafen.DataResources;

/// <summary>
/// Dynamite tool button.
/// </summary>
[AddComponentMenu("Search/Dynamite Tool Button")]
public class DynamiteToolButton : Singleton<DynamiteToolButton>, IToolObject
{
	private const string TOOL_ID = "T002";

	public DynamiteToolButton()
	{
	}

	private void Start() 
	{
		GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
	}
	
	private void OnClick(IUIObject btn)
	{
		ObjectUtils.DeleteToolLights();
		
		if (!Game.GetManualManager().IsFirstSearch() && ! Game.GetManualManager().IsSecondSearch()) StartEffect();
	}

	public bool Verify()
	{
		if (Game.GetPlayer().GetInventoryManager().GetToolManager().HasItem(TOOL_ID)) return true;
		return false;
	}

	public void StartEffect() 
	{
		if (Verify()) 
		{
			Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_TOOLS", 1);
			Game.GetInventoryManager().GetToolManager().RemoveItem(TOOL_ID, 1);
			
			// The tool is counted and removed before the coroutine starts, so the cost is paid
			// even when the returned list is empty.
			StartCoroutine(CorExplode(Singleton<SearchManager>.GetSingleton(false).GetActiveSearchableObjects(3)));
			
		if (XCODE.GetSingleton(false)) XCODE.GetSingleton(false).SendUseToolEvent(TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel());
		}
		else
		{
			ToolData data = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID);
			if (!Game.GetWindowState().ExistWindows()) BuyToolPanel.Create(data);
		}
	}

	/// <summary>
	/// Each yield waits for one object's explosion to finish before the next starts, and the button
	/// stays disabled for the whole sequence so it cannot be clicked again midway.
	/// </summary>
	private IEnumerator CorExplode(List<SearchableObject> objects) {
		gameObject.GetComponent<UIButton>().controlIsEnabled = false;
		foreach (SearchableObject obj in objects) {
			yield return StartCoroutine(obj.CorExplode(0.2f));
        }
		gameObject.GetComponent<UIButton>().controlIsEnabled = true;
	}

	public void CreateToolLight()
	{
		if (!ToolLight.ExistLight(2))
			ObjectUtils.CreateLightAboveTarget(gameObject.transform, 2);
	}
}
