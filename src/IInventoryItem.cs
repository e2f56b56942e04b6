/// <summary>
/// Inventory item contract: the IItem members plus access to typed resource data.
/// </summary>
public interface IInventoryItem<T> : IItem
{
	T GetResourceData();
}
