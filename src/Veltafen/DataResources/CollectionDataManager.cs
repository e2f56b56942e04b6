/*
 * Answers queries over the parsed collections with nested linear scans: which collection owns an
 * element, which elements can appear in a location or at a rank, lookups by id, and a text dump of
 * everything. GetCollectionOrElement also searches the store resource manager, checking the diff
 * manager's chargeable and story chargeable objects and then the ingredient list after the
 * collections. Lookups return the first match in list order or null, and no result is cached.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;

namespace Veltafen.DataResources
{
	public class CollectionDataManager {

		List<CollectionData> collectionDataList;
        public CollectionDataManager (List<CollectionData> list)
		{
            this.collectionDataList = list;
            
		}

        public List<CollectionData> GetCollections() {
            return this.collectionDataList;
        }
        /// <summary>
        /// When the same element id appears in several collections, the earliest collection in the
        /// list is returned.
        /// </summary>
        public CollectionData GetCollectionWhichOwnedElement(string elementId)
        {
            foreach (CollectionData collection in collectionDataList) //Искать в  каждой коллекции
            {
                foreach (CollectionElementData element in collection.GetCollectionElementDatas())                      //Искать в списке элементов коллекции
                {
                    if (element.GetId() == elementId)
                    {
                        return collection;                           //Возвращаем коллекцию, если нашли элемент
                    }

                }
            }
            return null;                                               //возвращаем null если не нашли ничего
        }

        /// <summary>
        /// Keeps an element when any of its location infos names the location, in collection order.
        /// An element object listed in two collections is added twice.
        /// </summary>
        public List<CollectionElementData> GetCollectionElementDatasForLocation(int locationId) {
            List<CollectionElementData> filtered = new List<CollectionElementData>();
            foreach(CollectionData collData in this.collectionDataList) {
                foreach(CollectionElementData locData in collData.GetCollectionElementDatas()) {
                    if(locData.ExistLocationInfo(locationId)) {
                        filtered.Add(locData);
                    }
                }
            }
            return filtered;
        }

        public List<CollectionElementData> GetCollectionElementDatasForLocationAvailableOnRank(int locationId, LocationRank rank) {
            List<CollectionElementData> withLocationId = GetCollectionElementDatasForLocation(locationId);
            // GetLocationInfo cannot return null here because the list was already filtered on the
            // same location, and it takes the element's first info for that location. The
            // comparison uses the enum's underlying values, so an element whose minimum rank
            // equals the given rank is included.
            return withLocationId.Where(ce => ce.GetLocationInfo(locationId).GetMinRank() <= rank).ToList();
        }

        /// <summary>
        /// Scans in the same order as GetCollectionWhichOwnedElement but returns the element itself
        /// rather than its collection.
        /// </summary>
        public CollectionElementData GetCollectionElementData(string id) {
            foreach (CollectionData collection in collectionDataList)                    //Искать в  каждой коллекции
            {
                foreach (CollectionElementData element in collection.GetCollectionElementDatas())                      //Искать в списке элементов коллекции
                {
                    if (element.GetId() == id)
                    {
                        return element;                           //Возвращаем элемент, если нашли элемент
                    }

                }
            }
            return null;
        }

        public CollectionData GetCollectionData(string collectionId) {
            foreach(CollectionData collection in collectionDataList) {
                if(collection.GetId() == collectionId) {
                    return collection;
                }
            }
            return null;
        }

        /// <summary>
        /// Concatenates every collection's element list into a new list in collection order,
        /// keeping duplicates.
        /// </summary>
        public List<CollectionElementData> GetAllElements() {
            List<CollectionElementData> all = new List<CollectionElementData>();
            foreach (CollectionData collection in collectionDataList)                    //Искать в  каждой коллекции
            {
                all.AddRange(collection.GetCollectionElementDatas());
            }
            return all;
        }
        /// <summary>
        /// The search order decides which match wins when sources share an id. Each collection's
        /// own id is checked before that collection's elements, then come charge objects, story
        /// charge objects and ingredients, in that order.
        /// </summary>
        public ICollectionInfo GetCollectionOrElement(string id) {
            foreach(CollectionData collection in collectionDataList) {
                if(collection.GetId() == id) {
                    return collection;
                }
                foreach(CollectionElementData element in collection.GetCollectionElementDatas()) {
                    if(element.GetId() == id) {
                        return element;
                    }
                }
            }

			foreach(DifferentData data in Res.GetStoreResourceManager().GetDiffManager().GetChargeableObjects())
			{
				if(data.GetId() == id)
				{
					// The cast throws InvalidCastException if a chargeable object with this id is
					// not a ChargeElementData.
					return (ChargeElementData)data;
				}
			}

            foreach(DifferentData data in Res.GetStoreResourceManager().GetDiffManager().GetStoryChargeableObjects())
            {
                if(data.GetId() == id)
                {
                    // The cast throws InvalidCastException if a story chargeable object with this
                    // id is not a ChargeStoryCollectionElementData.
                    return (ChargeStoryCollectionElementData)data;
                }
            }

            foreach (IngredientData data in Res.GetStoreResourceManager().GetIngredientManager().GetIngredients())
            {
                if (data.GetId() == id)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Each collection's text already ends in a newline and AppendLine adds another, so
        /// collections come out separated by a blank line.
        /// </summary>
        public string GetCollectionsString() {
            StringBuilder collections = new StringBuilder();

            foreach (CollectionData collection in collectionDataList)
            {
                collections.AppendLine(collection.ToString());
            }

            return collections.ToString();
        }
    }
}
