/*
 * Inventory tab for DifferentData entries: enabling it records the tab, and the first frame the
 * inventory is visible fills the list once.
 */
using Veltafen.DataResources;
using System.Collections.Generic;

public class DifferentInventoryPanel : InventoryPanel<DifferentInventoryView, List<DifferentData>, DifferentData>
{
	public override void OnEnable()
	{
		Singleton<Inventory>.GetSingleton(false).SetOpenedTab(OpenedTabType.Different);
	}

	private void Update()
	{
		if (!this.initialized && Singleton<Inventory>.GetSingleton(false).IsVisible())
		{
			this.initialized = true;
			this.Init(Singleton<Inventory>.GetSingleton(false).GetInitData().Different);
		}
	}
}
