/*
 * Forwards an inventory count change, with the item id, new count and type, to the registered
 * action, and does nothing when no action is set.
 */
using System;
using UnityEngine;


[AddComponentMenu("Game/Inventory/Player Inventory Item Changed Count")]
public class PlayerInventoryItemsChangedCount : BaseHandler<Action<string, int, InventoryItemType>>
{
    public void OnInventoryItemChangedCount(string id, int count, InventoryItemType type)
    {
		if( action != null )
			action( id, count, type );
    }
}
