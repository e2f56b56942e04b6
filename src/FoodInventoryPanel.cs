/*
 * Inventory tab for FoodData: enabling it marks the Foods tab as opened, and the first frame the
 * inventory is visible fills the list once.
 */
using Veltafen.DataResources;
using System.Collections.Generic;

public class FoodInventoryPanel : InventoryPanel<FoodInventoryView, List<FoodData>, FoodData>
{
	public override void OnEnable()
	{
		Singleton<Inventory>.GetSingleton(false).SetOpenedTab(OpenedTabType.Foods);
	}

	private void Update()
	{
		if (!this.initialized && Singleton<Inventory>.GetSingleton(false).IsVisible())
		{
			this.initialized = true;
			this.Init(Singleton<Inventory>.GetSingleton(false).GetInitData().Foods);
		}
	}
}
