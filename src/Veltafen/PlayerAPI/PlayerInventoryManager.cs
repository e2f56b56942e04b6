/*
 * Keeps the player's item counts split by type, with one InventoryManager each for tools, bonuses,
 * foods, other items and ingredients. Each InventoryManager keeps only positive counts in a
 * dictionary and announces the new total after AddItem or RemoveItem. It hands out InventoryItem
 * wrappers that read and change counts through it. PlayerInventoryManager saves every item as a
 * type/id/count row in one list; on load, after Clear, it gives each row back to the manager with
 * the same type.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{
	/// <summary>
	/// The player's inventory: tools, bonuses, foods, ingredients and the other items (weapons and
	/// charge items), each with its count, saved under PLAYER_INVENTORY.
	/// </summary>
	public class PlayerInventoryManager : PlayerSaveable<PlayerInventoryManager.SaveData>
	{
		public class SaveData
		{
			public List<InventoryManager.SaveItem> items = new List<InventoryManager.SaveItem>();
		}

		/// <summary>
		/// There is one manager per item type, and Restore sends each saved row to the manager
		/// whose type matches.
		/// </summary>
		private InventoryManager toolManager = new InventoryManager(InventoryItemType.tool);
		private InventoryManager bonusManager = new InventoryManager(InventoryItemType.bonus);
		private InventoryManager foodManager = new InventoryManager(InventoryItemType.food);
		private InventoryManager otherManager = new InventoryManager(InventoryItemType.other);
		private InventoryManager ingredientManager = new InventoryManager(InventoryItemType.ingredient);

		public InventoryManager GetToolManager()
		{
			return toolManager;
		}

		public InventoryManager GetBonusManager()
		{
			return bonusManager;
		}

		public InventoryManager GetFoodManager()
		{
			return foodManager;
		}

		public InventoryManager GetOtherManager()
		{
			return otherManager;
		}

		public InventoryManager GetIngredientManager()
		{
			return ingredientManager;
		}

		private IEnumerable<InventoryManager> All()
		{
			// This fixed order is used by Clear, saving and restoring.
			return new[] { toolManager, bonusManager, foodManager, otherManager, ingredientManager };
		}

		public int GetTotalToolsCount()
		{
			int count = 0;
			// This sums the counts: two tools held 3 and 1 times give 4.
			foreach (IItem item in toolManager.GetItems())
			{
				count += item.GetCount();
			}
			return count;
		}

		public override void Clear()
		{
			foreach (InventoryManager manager in All())
			{
				manager.Clear();
			}
		}

		public override SaveData GetSaveable()
		{
			SaveData data = new SaveData();
			foreach (InventoryManager manager in All())
			{
				foreach (IItem item in manager.GetItems())
				{
					// The items of all managers go into one flat list, each row tagged with its
					// type.
					data.items.Add(new InventoryManager.SaveItem { type = item.GetItemType(), id = item.GetId(), count = item.GetCount() });
				}
			}
			return data;
		}

		protected override void Restore(SaveData data)
		{
			foreach (InventoryManager.SaveItem item in data.items)
			{
				// A row whose type matches no manager is dropped. Set is used here, so no change
				// messages are sent while loading.
				foreach (InventoryManager manager in All())
				{
					if (manager.GetItemType() == item.type)
					{
						manager.Set(item.id, item.count);
					}
				}
			}
		}

		public override string GetSaveKey()
		{
			return "PLAYER_INVENTORY";
		}
	}

	/// <summary>
	/// The items of one kind with their counts; every change of a count is announced.
	/// </summary>
	public class InventoryManager
	{
		public class SaveItem
		{
			public InventoryItemType type;
			public string id;
			public int count;
		}

		/// <summary>
		/// The wrapper is live: each count and description is looked up through the owner, so it
		/// reflects later changes and reads 0 after removal.
		/// </summary>
		private class InventoryItem : IItem
		{
			private InventoryManager owner;
			private string id;

			public InventoryItem(InventoryManager owner, string id)
			{
				this.owner = owner;
				this.id = id;
			}

			public InventoryItemType GetItemType()
			{
				return owner.type;
			}

			public int GetCount()
			{
				return owner.GetItemCount(id);
			}

			public string GetId()
			{
				return id;
			}

			public string GetDescription()
			{
				// The result is an empty string when the store has no element with this id and
				// type.
				IStoreElementData data = Res.GetStoreResourceManager().GetElement(id, owner.type);
				return data == null ? string.Empty : data.GetDescription();
			}

			public void Add(int count)
			{
				owner.AddItem(id, count);
			}

			public void Remove(int count)
			{
				owner.RemoveItem(id, count);
			}
		}

		private InventoryItemType type;
		/// <summary>
		/// Only positive counts are stored; Set removes an id as soon as its count reaches zero or
		/// below.
		/// </summary>
		private Dictionary<string, int> counts = new Dictionary<string, int>();

		public InventoryManager(InventoryItemType type)
		{
			this.type = type;
		}

		public InventoryItemType GetItemType()
		{
			return type;
		}

		public int GetItemCount(string id)
		{
			int count;
			return counts.TryGetValue(id, out count) ? count : 0;
		}

		public bool HasItem(string id)
		{
			return GetItemCount(id) > 0;
		}

		public bool HasAnyItems()
		{
			return counts.Count > 0;
		}

		/// <summary>
		/// Null when the player has none of this item.
		/// </summary>
		public IItem GetItem(string id)
		{
			return HasItem(id) ? new InventoryItem(this, id) : null;
		}

		public List<IItem> GetItems()
		{
			List<IItem> items = new List<IItem>();
			foreach (string id in counts.Keys)
			{
				// A new wrapper is made on each call, with ids in dictionary order.
				items.Add(new InventoryItem(this, id));
			}
			return items;
		}

		public void AddItem(string id, int count = 1)
		{
			// The message carries the new total; for example, 2 held plus 1 sends 3.
			Set(id, GetItemCount(id) + count);
			MessageSender.SendInventoryItemChangedCountMessage(id, GetItemCount(id), type);
		}

		/// <summary>
		/// The count never goes below zero; an item with none left is dropped.
		/// </summary>
		public void RemoveItem(string id, int count)
		{
			// For example, 2 minus 5 gives max(0, -3) = 0, so the id is dropped and 0 is
			// announced.
			Set(id, System.Math.Max(0, GetItemCount(id) - count));
			MessageSender.SendInventoryItemChangedCountMessage(id, GetItemCount(id), type);
		}

		public void Set(string id, int count)
		{
			// Set sends no message itself; AddItem and RemoveItem announce after calling it.
			if (count > 0)
			{
				counts[id] = count;
			}
			else
			{
				counts.Remove(id);
			}
		}

		public void Clear()
		{
			counts.Clear();
		}
	}
}
