/*
 * Holds one player's wishlist as a list of collection entries. Entries can be looked up by id,
 * added or removed either as objects or as id strings resolved through the game's collection
 * resource manager, joined into a comma-separated name string, and checked against a size of five.
 * The list given to the constructor or SetItems is kept as the same object, so changes made here
 * and changes made through GetItems affect one shared list.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen.Network
{
    public class WishlistData
    {
        private long playerId;
        private List<ICollectionInfo> wishListItems;

        public WishlistData(long playerId, List<ICollectionInfo> items)
        {
            this.playerId = playerId;

            // The list is stored as given, not copied, so the caller and this object see the same
            // additions and removals.
            wishListItems = items;
        }

        public long GetUserId()
        {
            return playerId;
        }

        /// <summary>
        /// Scans in list order and returns the first entry whose id matches, or null when none
        /// does.
        /// </summary>
        public ICollectionInfo GetItem(string id)
        {
            foreach (ICollectionInfo item in wishListItems)
            {
                if (item.GetId() == id)
                {
                    return item;
                }
            }

            return null;
        }

        public List<ICollectionInfo> GetItems()
        {
            return wishListItems;
        }

        /// <summary>
        /// Example: names "Rose" and "Key" build "Rose, Key, ", and the last two characters are cut
        /// off to give "Rose, Key". An empty list returns an empty string.
        /// </summary>
        public string GetFacebookRequestString()
        {
            string retStr = string.Empty;

            foreach (ICollectionInfo item in wishListItems)
            {
                retStr = retStr + item.GetName() + ", ";
            }

            if (retStr.Length > 0)
            {
                retStr = retStr.Substring(0, retStr.Length - 2);
            }

            return retStr;
        }

        public void SetItems(List<ICollectionInfo> items)
        {
            wishListItems = items;
        }

        /// <summary>
        /// Add never checks this, so the count can go above five; callers must test IsFull
        /// themselves.
        /// </summary>
        public bool IsFull()
        {
            return (wishListItems.Count >= 5);
        }

        public void Add(ICollectionInfo item)
        {
            wishListItems.Add(item);
        }

        /// <summary>
        /// An id that does not resolve is only logged and nothing is added.
        /// </summary>
        public void Add(string item)
        {

            ICollectionInfo iCI = Game.GetCollectionResourceManager().GetCollectionOrElement(item);

            if (iCI != null)
            {
                Debug.Log("element added");
                this.Add(iCI);
            }
            else
            {
                Debug.Log(" element is null " + item);
            }


        }

        /// <summary>
        /// Matches are gathered first and removed afterwards, because removing inside the first
        /// foreach would throw. Every entry with the same id is removed, not just the first one.
        /// </summary>
        public void Remove(ICollectionInfo item)
        {
            List<ICollectionInfo> temp = new List<ICollectionInfo>();
            foreach (ICollectionInfo i in wishListItems)
            {
                if (item.GetId() == i.GetId())
                {
                    temp.Add(i);
                }
            }

            foreach (ICollectionInfo i in temp)
            {
                wishListItems.Remove(i);
            }

        }

        /// <summary>
        /// An id the resource manager cannot resolve is ignored.
        /// </summary>
        public void Remove(string item)
        {
            ICollectionInfo iCI = Game.GetCollectionResourceManager().GetCollectionOrElement(item);

            if (iCI != null)
            {
                Remove(iCI);
            }
        }
        /// <summary>
        /// Compares raw ids directly, without resolving them through the resource manager.
        /// </summary>
        public bool Contains(string item)
        {
            foreach (ICollectionInfo i in wishListItems)
            {
                if (item == i.GetId())
                {
                    return true;
                }
            }

            return false;
        }

    }
}
