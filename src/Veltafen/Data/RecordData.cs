/*
 * Plain record of one user's count at one location. It is used both as live data in RecordsManager
 * and as the saved form in SaveRecordData. The fields are public so that object initializers, such
 * as the one in RecordsManager.GetSaveable, can set them directly.
 */
namespace Veltafen.Data
{
    public class RecordData
    {
        public long userId;
        public int locationId;
        public string userName;
        public int userAvatar;
        public int count;
        
        /// <summary>
        /// Fills every field with fixed values; GetSaveable overwrites all five right after
        /// construction.
        /// </summary>
        public RecordData()
        {
            userId = -1;
            userName = "default";
            locationId = 0;
            userAvatar = 4;
            count = 142;
        }

		/// <summary>
		/// Used by the parser, by the seeding in RecordsManager.Load and by any code that already
		/// has the values.
		/// </summary>
		public RecordData (long userId, string userName, int locationId, int userAvatar, int count)
		{
			this.userId = userId;
			this.userName = userName;
			this.locationId = locationId;
            this.userAvatar = userAvatar;
			this.count = count;
		}

        public long GetUserId()
        {
            return userId;
        }

		public int GetLocationId()
		{
			return locationId;
		}
 
        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <returns>The user name.</returns>
        public string GetUserName()
		{
			return userName;
		}

        public int GetUserAvatar()
        {
            return userAvatar;
        }

		public int GetCount()
		{
			return count;
		}

        public void SetCount(int count)
        {
            this.count = count;
        }

        public override string ToString()
        {
            return string.Format("[RecordData] user id: {0} user name {1} location {2} count {3}", userId, userName, locationId, count);
        }

    }
}
