/*
 * Looks up story sets from a fixed list by id or chapter, and finds a page by id across all sets.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class StoryCollectionResourceManager
	{
		private List<StoryCollectionData> collections;

		public StoryCollectionResourceManager(List<StoryCollectionData> collections)
		{
			this.collections = collections;
		}

		public List<StoryCollectionData> GetAllCollections()
		{
			return collections;
		}

		public StoryCollectionData GetCollection(string id)
		{
			return collections.Find(c => c.GetId() == id);
		}

		/// <summary>
		/// This is the first set in the list with this chapter; it is null when no set has that
		/// chapter.
		/// </summary>
		public StoryCollectionData GetCollectionForChapter(int chapter)
		{
			return collections.Find(c => c.GetChapter() == chapter);
		}

		/// <summary>The element with this id in any set, or null.</summary>
		public StoryCollectionElementData GetElement(string elementId)
		{
			// Sets are searched in list order, so if two sets hold the same element id, the
			// element from the earlier set is returned.
			foreach (StoryCollectionData collection in collections)
			{
				StoryCollectionElementData element = collection.GetElement(elementId);
				if (element != null)
				{
					return element;
				}
			}
			return null;
		}
	}
}
