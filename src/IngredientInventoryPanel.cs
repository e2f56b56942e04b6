/*
 * Inventory tab for IngredientData: enabling it marks the Ingredient tab as opened, and the first
 * frame the inventory is visible fills the list once.
 */
using Veltafen.DataResources;
using System.Collections.Generic;

public class IngredientInventoryPanel : InventoryPanel<IngredientInventoryView, List<IngredientData>, IngredientData>
{
	public override void OnEnable()
	{
		Singleton<Inventory>.GetSingleton(false).SetOpenedTab(OpenedTabType.Ingredient);
	}

	private void Update()
	{
		if (!this.initialized && Singleton<Inventory>.GetSingleton(false).IsVisible())
		{
			this.initialized = true;
			this.Init(Singleton<Inventory>.GetSingleton(false).GetInitData().Ingredient);
		}
	}
}
