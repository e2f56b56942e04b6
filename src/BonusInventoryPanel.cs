/*
 * Drives the inventory's bonuses tab. Enabling it marks the tab as opened, fills the list once
 * from the inventory's bonus data and scrolls it. Every frame, Update sets the opened tab back to
 * bonuses if something else changed it.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BonusInventoryPanel : InventoryPanel<BonusInventoryView, System.Collections.Generic.List<BonusData>, BonusData> {
	
	public override void OnEnable() {
		Debug.Log("Snap! ");
		Inventory.GetSingleton(false).SetOpenedTab(OpenedTabType.Bonuses);
		if (initialized == false) {
			Debug.Log("Snap! ");
			initialized = true;
			Init(Inventory.GetSingleton(false).GetInitData().Bonuses);
		}
		if (list.SnappedItem != null) {
			Debug.Log("Snap! ");
			list.ScrollToItem(list.SnappedItem, 0.1f);
		}
		// This runs after the snapped-item scroll, so both scroll requests are issued on every
		// enable.
		list.ScrollToItem(0,1.0f);
		if (Game.GetInventoryManager().GetBonusManager().HasItem("BON002")) {
			Debug.Log("Snap! ");
			Game.GetManualManager().inventory_bonus_panel_enabled();
		}
	}

	private void OnDisable() {
		Debug.Log("Snap! ");
		Game.GetManualManager().inventory_bonus_panel_disabled();
	}
	
	public void InventoryWasShown() {
	}

	private void Update() {
		if (Inventory.GetSingleton(false).GetOpenedTab() != OpenedTabType.Bonuses) {
			Inventory.GetSingleton(false).SetOpenedTab(OpenedTabType.Bonuses);
		}
	}
}
