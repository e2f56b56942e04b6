/// <summary>
/// Inventory entry contract: category, count, id, description, and adding or removing amounts.
/// </summary>
public interface IItem
{
    InventoryItemType GetItemType();
	int GetCount();
	string GetId();

    string GetDescription();

	void Add(int count);
	void Remove(int count);
}
