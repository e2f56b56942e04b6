/// <summary>
/// Empty class passed to Inventory.Init; it carries no fields.
/// </summary>
public class InventoryInitData
{
}
