/*
 * Wall entry of the request kind. Besides the usual sender and message data, it carries its own
 * entry id, the requested RequestItem, a date and a mutable integer status. Views cast request
 * entries to this type to read the item and the status. Wall.SetCompletedStatus changes the status
 * through SetCompletedStatus.
 */
using System;
using LitJson;

namespace Veltafen.Network
{
    public class RequestWallEntry : IWallEntry
    {
        private long entryId;
        private long wallId;
        private long senderId;
        private RequestItem item;
        private IMessage message;
        private DateTime date;
        private int status;
        private string senderName;
        private int senderLevel;
        private int senderAvatar;

        public RequestWallEntry(long eId, long wallId, long senderId, RequestItem item, IMessage message, DateTime date, int stat, string sender_name, int sender_level, int sender_avatar)
        {
            entryId = eId;
            this.wallId = wallId;
            this.senderId = senderId;
            this.item = item;
            this.message = message;
            this.date = date;
            this.status = stat;
            this.senderName = sender_name;
            this.senderLevel = sender_level;
            this.senderAvatar = sender_avatar;
        }

        public string GetSenderName()
        {
            return this.senderName;
        }
        public int GetSenderLevel()
        {
            return this.senderLevel;
        }
        public int GetSenderAvatar()
        {
            return this.senderAvatar;
        }

        public long GetEntryId()
        {
            return entryId;
        }
        public long GetWallId()
        {
            return wallId;
        }
        public long GetSenderId()
        {
            return senderId;
        }
        /// <summary>
        /// Fetched from the user manager on each call, not stored; the name, level and avatar
        /// fields above are the values captured with the entry.
        /// </summary>
        public Veltafen.Data.UserData GetSender()
        {
            return Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetUser(senderId);
        }
        public IMessage GetMessage()
        {
            return message;
        }
        public EntryType GetEntryType()
        {
            return EntryType.Request;
        }
        public RequestItem GetRequestItem()
        {
            return item;
        }
        public DateTime GetDate()
        {
            return date;
        }

        public int GetStatus()
        {
            return status;
        }

        /// <summary>
        /// Completion is stored as 0. This is the same value Wall.GetStatus returns for a missing
        /// entry and the value MessageWallEntry always reports.
        /// </summary>
        public void SetCompletedStatus()
        {
            status = 0;
        }
    }
}
