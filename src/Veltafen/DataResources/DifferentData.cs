namespace Veltafen.DataResources
{
	/// <summary>
	/// The store's other items (weapons, charge elements, story charge elements), kept in the Other
	/// inventory.
	/// </summary>
	public class DifferentData : StoreElementData
	{
		public DifferentData(string id, string name, string description, int silver, int gold, string iconPath, string texture)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
		}

		public InventoryItemType GetInventoryItemType()
		{
			return InventoryItemType.other;
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.different;
		}
	}
}
