/*
 * A store item with a FoodEffect that reports food as both its inventory kind and its store kind,
 * so both sides file it the same way.
 */
namespace Veltafen.DataResources
{
	public class FoodData : StoreElementData
	{
		private FoodEffect effect;

		public FoodData(string id, string name, FoodEffect effect, int silver, int gold, string description, string iconPath, string texture)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
			this.effect = effect;
		}

		public FoodEffect GetEffect()
		{
			return effect;
		}

		public InventoryItemType GetInventoryItemType()
		{
			return InventoryItemType.food;
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.food;
		}
	}
}
