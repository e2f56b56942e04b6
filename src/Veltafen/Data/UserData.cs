/*
 * Profile of one user: id, name, level, avatar id and a wishlist. The wishlist is stored as one
 * comma-separated string of collection ids and turned into collection entries only when asked.
 * Name, level and avatar can be changed after construction, which ServerUserDataManager.GetUser
 * does for the player.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Network;
using VeltaFenDataResources = Veltafen.DataResources;

using UnityEngine;

namespace Veltafen.Data
{
	public class UserData
    {
        private long userId;
        private string name;
        private int level;
        private int avatar_id;
        private List<IWallEntry> wall = new List<IWallEntry>();

        private string wishlist = string.Empty;

        public UserData(long userId, string name, int level, int avatar_id, string p_wishlist)
		{
			this.userId = userId;
			this.name = name;
			this.level = level;
			this.avatar_id = avatar_id;
            this.wall = new List<IWallEntry>();
            this.wishlist = p_wishlist;
		}

        /// <summary>
        /// Splits on commas, drops empty pieces and trims each id before the lookup. For example,
        /// "a, b,,c" gives "a", "b" and "c". Ids that the collection resource manager cannot
        /// resolve are logged and left out, so the result can be shorter than the id list.
        /// </summary>
        public List<VeltaFenDataResources.ICollectionInfo> GetWishObjects()
        {
            List<VeltaFenDataResources.ICollectionInfo> res = new List<VeltaFenDataResources.ICollectionInfo>();

            string[] ids = wishlist.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (string id in ids)
            {
                VeltaFenDataResources.ICollectionInfo cInfo = Game.GetCollectionResourceManager().GetCollectionOrElement(id.Trim());
                if (cInfo != null)
                {
                    res.Add(cInfo);
                }
                else
                {
                    Debug.Log("Collection info for " + id + " not founded");
                }
            }

            return res;
        }

        public long GetId()
		{
			return userId;
		}

		/// <summary>
		/// The hex form is produced by TextUtils from the numeric id.
		/// </summary>
		public string GetHexIdString()
		{
			return TextUtils.GetHexString(userId);
		}

		public string GetName()
		{
			return name;
		}

		public int GetLevel()
		{
			return level;
		}

		public int GetAvatarId()
		{
			return avatar_id;
        }

        public void SetName(string str)
        {
            name = str;
        }

        public void SetLevel(int lvl)
        {
            level = lvl;
        }

        public void SetAvatar(int avaId)
        {
            avatar_id = avaId;
        }

        public string GetWishlist()
        {
            return wishlist;
        }

        public override string ToString()
        {
            return string.Format("id: {0}  name: {1} level: {2} avatar: {3} wishlist: {4}", userId, name, level, avatar_id, wishlist);
        }
    }
}
