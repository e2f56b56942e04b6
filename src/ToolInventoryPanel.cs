/*
 * Tool tab of the inventory: enabling it records Tools as the open tab, and the first Update while
 * the inventory is visible builds the pages from its tool data, once only.
 */
using Veltafen.DataResources;

using System.Collections.Generic;
using UnityEngine;

public class ToolInventoryPanel : InventoryPanel<ToolInventoryView, List<ToolData>, ToolData>
{
	public override void OnEnable()
	{
		Inventory.GetSingleton(false).SetOpenedTab(OpenedTabType.Tools);
	}

	private void Update()
	{
		
		if ( !initialized && Inventory.GetSingleton(false).IsVisible() )
		{
			initialized = true;
			Init( Inventory.GetSingleton(false).GetInitData().Tools );
		}
		
	}
}
