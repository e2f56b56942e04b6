using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen.Network
{
	/// <summary>
	/// Manages wishlists depends on user.
	/// </summary>
	public class WishlistManager
	{
		/// <summary>
		/// Current wishlists. One per user/wall
		/// </summary>
		private List<WishlistData> wishlists;

		/// <summary>
		/// Creates new wishlist manager.
		/// </summary>
		public WishlistManager ()
		{
			// One entry per user id is kept by ReplaceWishlist, so the lookups below stop at the
			// first match.
			wishlists = new List<WishlistData>();
		}

		/// <summary>
		/// Determines if the storage contains specified user wishlist
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <returns>true if the storage contains specified user wishlist; otherwise, false.</returns>
		public bool ContainsWishlist(long userId)
		{
			foreach (WishlistData data in wishlists)
			{
				if (data.GetUserId() == userId)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Retrives wishlist by specified user id.
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <returns>required wishlist, or null if it does not exist</returns>
		public WishlistData GetWishlist(long userId)
		{
			foreach (WishlistData data in wishlists)
			{
				if (data.GetUserId() == userId)
				{
					return data;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Replaces wishlist by specified user id. If wishlist not exist it will be created.
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <param name="items">new items</param>
		public void ReplaceWishlist(long userId, List<ICollectionInfo> items)
		{
			// Two linear scans over the list; cost grows with the number of stored wishlists.
			if (ContainsWishlist(userId))
			{
				GetWishlist(userId).SetItems(items);
			}else
			{
				wishlists.Add(new WishlistData(userId, items));
			}
		}

		/// <summary>
		/// Determines if the wishlist is not full to add new item
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <returns>true if the wishlist is not full; otherwise, false</returns>
		public bool IsNotFull(long userId)
		{
			// A user with no wishlist yet counts as not full, so Add can create one.
			if (!ContainsWishlist(userId)) return true;
			if (!GetWishlist(userId).IsFull()) return true;
			
			return false;
		}

		/// <summary>
		/// Determines if exist specified item in wishlist
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <param name="item">item id</param>
		/// <returns><c>true</c> if exist specified item in wishlist; otherwise, <c>false</c>.</returns>
		public bool ContainsElement(long userId, string item)
		{
			if (!ContainsWishlist(userId)) 
				return false;
			
			// Unknown users report false rather than creating an empty wishlist.
			return GetWishlist(userId).Contains(item);
		}

		/// <summary>
		/// Adds element in wishlist of specified user.
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <param name="item">item id</param>
		public void Add(long userId, string item)
		{
			Debug.Log("add called");
			// Adding to a full wishlist is silently ignored.
			if (IsNotFull(userId))
			{
				Debug.Log("add called 2");
				if (ContainsWishlist(userId))
				{
					Debug.Log("add called 3");
					GetWishlist(userId).Add(item);
				}else
				{
					Debug.Log("add called 4");
					// The item id is passed as a one-element comma string, so an id that resolves
					// to no collection or element creates an empty wishlist.
					ReplaceWishlist(userId, item);
				}
			}
		}

		/// <summary>
		/// Removes specified element from wishlist of specified user
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <param name="item">item id</param>
		public void Remove(long userId, string item)
		{
			if (ContainsWishlist(userId))
			{
				GetWishlist(userId).Remove(item);
			}
		}

		/// <summary>
		/// Replaces wishlist for specified user from wishlist string
		/// </summary>
		/// <param name="userId">user/wall id</param>
		/// <param name="wStr">string representation of wishlist</param>
		public void ReplaceWishlist(long userId, string wStr)
		{
			List<ICollectionInfo> wishlsit = new List<ICollectionInfo>();
			// Empty entries are dropped, so "a,,b" and a trailing comma give two ids; an empty
			// string gives an empty wishlist.
			string[] strings = wStr.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string s in strings)
			{
				// Ids that resolve to null are skipped, so unknown ids disappear from the stored
				// wishlist.
				ICollectionInfo info = Game.GetCollectionResourceManager().GetCollectionOrElement(s);
				if (info != null)
				{
					wishlsit.Add(info);
				}
			}
			ReplaceWishlist(userId, wishlsit);
		}

		/// <summary>
		/// Returns string representation of specified user wishlist
		/// </summary>
		/// <param name="userId"> user/wall id</param>
		/// <returns>string representation of wishlist</returns>
		public string GetWishlistString(long userId)
		{
			if (!ContainsWishlist(userId)) return string.Empty;
			
			List<ICollectionInfo> items = GetWishlist(userId).GetItems();
			
			string wStr = string.Empty;
			foreach (ICollectionInfo item in items)
			{
				// Ids are joined with commas, the format ReplaceWishlist(long, string) splits; an
				// id containing a comma would not round-trip.
				wStr += (item.GetId()+",");
			}
			
			// Drops the trailing comma, e.g. "a,b," becomes "a,b"; an empty wishlist stays empty.
			if (wStr.Length > 0) wStr = wStr.Substring(0, wStr.Length - 1);
			
			return wStr;
		}
	}
}
