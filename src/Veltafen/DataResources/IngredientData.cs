/*
 * A store item that also serves as collection info. It carries a drop chance and the list of rooms
 * it drops in, and its three fixed type tags let the inventory, the store and the collection code
 * each file it as an ingredient.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	/// <summary>
	/// An alchemy ingredient: sold in the store and dropped, with drop_prob percent, in the rooms listed.
	/// </summary>
	public class IngredientData : StoreElementData, ICollectionInfo
	{
		private int dropProb;
		private List<int> dropRooms;

		public IngredientData(string id, string name, string description, int silver, int gold, string iconPath, string texture, int dropProb, List<int> dropRooms)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
			this.dropProb = dropProb;
			// Kept as given; a null list is not replaced, so GetDropRooms can return null.
			this.dropRooms = dropRooms;
		}

		public int GetDropProb()
		{
			return dropProb;
		}

		public List<int> GetDropRooms()
		{
			// Returns the stored list itself, so a caller that changes it changes this
			// ingredient's data.
			return dropRooms;
		}

		public InventoryItemType GetInventoryItemType()
		{
			return InventoryItemType.ingredient;
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.ingredient;
		}

		public CollectionInfoType GetInfoType()
		{
			return CollectionInfoType.ingredient;
		}
	}
}
