/*
 * Tracks two kinds of collection progress. PlayerCollectionManager counts found elements and
 * charged collections in two dictionaries that keep only positive counts. After each change it
 * sends messages carrying the new total, and it saves the counts as id/count lists through
 * PlayerSaveable, whose Load clears before it restores. PlayerStoryCollectionManager keeps a list
 * of story page ids. When a page is added, it checks the story resources and the inventory's other
 * items, and it announces a charged set once that page completes a collected set.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{
	/// <summary>
	/// The collection elements the player found and the charged collections, each with its count,
	/// saved under PLAYER_COLLECTIONS.
	/// </summary>
	public class PlayerCollectionManager : PlayerSaveable<PlayerCollectionManager.SaveData>
	{
		public class Entry
		{
			public string id;
			public int count;
		}

		public class SaveData
		{
			public List<Entry> elements = new List<Entry>();
			public List<Entry> collections = new List<Entry>();
		}

		/// <summary>
		/// Set removes any id whose count falls to zero or below, so a key that is present always
		/// means a count above zero.
		/// </summary>
		private Dictionary<string, int> elements = new Dictionary<string, int>();
		private Dictionary<string, int> collections = new Dictionary<string, int>();

		private static int Count(Dictionary<string, int> counts, string id)
		{
			int count;
			// An unknown id counts as 0.
			return counts.TryGetValue(id, out count) ? count : 0;
		}

		private static void Set(Dictionary<string, int> counts, string id, int count)
		{
			if (count > 0)
				counts[id] = count;
			else
				counts.Remove(id);
		}

		public int GetCollectionElementsCount(string elementId)
		{
			return Count(elements, elementId);
		}

		public int GetCollectionsCount(string collectionId)
		{
			return Count(collections, collectionId);
		}

		public bool HasCollectionElement(string elementId)
		{
			return Count(elements, elementId) > 0;
		}

		public bool HasCollection(string collectionId)
		{
			return Count(collections, collectionId) > 0;
		}

		public void AddCollectionElement(string elementId, int count)
		{
			// For example, 2 held plus 3 gives 5; the added message carries the amount 3, and the
			// changed message carries the new total 5.
			Set(elements, elementId, Count(elements, elementId) + count);
			MessageSender.SendPlayerCollectionElementAddedMessage(elementId, count);
			MessageSender.SendPlayerCollectionElementCountChangedMessage(elementId, Count(elements, elementId));
		}

		public void RemoveCollectionElement(string elementId, int count)
		{
			// Removing 3 from 2 gives -1, which Set turns into no entry, so the announced count is
			// 0.
			Set(elements, elementId, Count(elements, elementId) - count);
			MessageSender.SendPlayerCollectionElementCountChangedMessage(elementId, Count(elements, elementId));
		}

		public void AddCollection(string collectionId, int count)
		{
			Set(collections, collectionId, Count(collections, collectionId) + count);
			MessageSender.SendPlayerCollectionChangedMessage(collectionId, Count(collections, collectionId));
		}

		public void RemoveCollection(string collectionId, int count)
		{
			Set(collections, collectionId, Count(collections, collectionId) - count);
			MessageSender.SendPlayerCollectionChangedMessage(collectionId, Count(collections, collectionId));
		}

		public bool HasAllElementsForCollection(string collectionId)
		{
			CollectionData data = Res.GetCollectionDataManager().GetCollectionData(collectionId);
			// An unknown collection id gives false. A known collection with no elements gives
			// true, because TrueForAll holds on an empty list.
			return data != null && data.GetCollectionElementDatas().TrueForAll(e => HasCollectionElement(e.GetId()));
		}

		public override void Clear()
		{
			elements.Clear();
			collections.Clear();
		}

		public override SaveData GetSaveable()
		{
			// The dictionaries are flattened into id/count lists for saving, in dictionary
			// enumeration order.
			SaveData data = new SaveData();
			foreach (KeyValuePair<string, int> e in elements)
				data.elements.Add(new Entry { id = e.Key, count = e.Value });
			foreach (KeyValuePair<string, int> c in collections)
				data.collections.Add(new Entry { id = c.Key, count = c.Value });
			return data;
		}

		protected override void Restore(SaveData data)
		{
			// This runs after Clear in PlayerSaveable.Load. Set drops saved entries with counts of
			// zero or below, and for a repeated id the last entry wins.
			data.elements.ForEach(e => Set(elements, e.id, e.count));
			data.collections.ForEach(c => Set(collections, c.id, c.count));
		}

		public override string GetSaveKey()
		{
			return "PLAYER_COLLECTIONS";
		}
	}

	/// <summary>
	/// The pages of the story sets the player has. A set is full with all its pages, and collected once
	/// it is full and its charge item is in the inventory.
	/// </summary>
	public class PlayerStoryCollectionManager : ISaveable<List<string>>
	{
		/// <summary>
		/// Each id is held at most once; AddElement's Contains check keeps it that way.
		/// </summary>
		private List<string> elements = new List<string>();

		public void AddElement(string elementId)
		{
			// A repeated page changes nothing, so the charged message is never sent twice for it.
			if (elements.Contains(elementId))
				return;
			elements.Add(elementId);
			StoryCollectionElementData data = Res.GetStoryCollectionManager().GetElement(elementId);
			// The message goes out only when the set is full and its charge item is in the
			// inventory. A page id unknown to the resources is still stored but sends nothing.
			if (data != null && IsCollectedSet(data.GetSetId()))
				MessageSender.SendStorySetWasChargedMessage(data.GetSetId());
		}

		public bool HasElement(string elementId)
		{
			return elements.Contains(elementId);
		}

		public bool IsFullCollection(string setId)
		{
			StoryCollectionData set = Res.GetStoryCollectionManager().GetCollection(setId);
			// An unknown set id gives false.
			return set != null && set.GetElements().TrueForAll(e => elements.Contains(e.GetId()));
		}

		/// <summary>
		/// A set is collected when it is full and sealed with its charge item.
		/// </summary>
		public bool IsCollectedSet(string setId)
		{
			// The && stops early, so the charge item is looked up only for a full set.
			return IsFullCollection(setId) &&
				Game.GetInventoryManager().GetOtherManager().HasItem(Res.GetStoryCollectionManager().GetCollection(setId).GetChargeItem().GetId());
		}

		public void RemoveAll()
		{
			elements.Clear();
		}

		public List<string> GetSaveable()
		{
			return elements;
		}

		public void Save()
		{
			SaveManager.Save<List<string>>(this);
		}

		public void Load()
		{
			// A missing save gives an empty list.
			elements = SaveManager.Load<List<string>>(this) ?? new List<string>();
		}

		public string GetSaveKey()
		{
			return "PLAYER_STORY_COLLECTIONS";
		}
	}
}
