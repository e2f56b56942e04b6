/*
 * A store tool with its effect; it reports itself as a tool both as an inventory item type and as
 * a store data type.
 */
namespace Veltafen.DataResources
{
	public class ToolData : StoreElementData
	{
		private ToolEffect effect;

		/// <summary>
		/// Name and description come in a different order here than in the base constructor;
		/// XmlToolReader passes them in this order.
		/// </summary>
		public ToolData(string id, string name, ToolEffect effect, int silver, int gold, string description, string iconPath, string texture)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
			this.effect = effect;
		}

		public ToolEffect GetEffect()
		{
			return effect;
		}

		public InventoryItemType GetInventoryItemType()
		{
			return InventoryItemType.tool;
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.tool;
		}
	}
}
