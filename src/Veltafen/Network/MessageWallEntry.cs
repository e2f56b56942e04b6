/*
 * Wall entry of the plain message kind. It holds the wall, the sender, the message and the
 * sender's name, level and avatar as given at construction, and has no separate entry id or status
 * of its own.
 */
using LitJson;

namespace Veltafen.Network
{
    public class MessageWallEntry : IWallEntry
    {
        private long wallId;
        private long senderId;
        private IMessage message;
        private string senderName;
        private int senderLevel;
        private int senderAvatar;

        public MessageWallEntry(long wId, long sId, IMessage msg, string sender_name, int sender_level, int sender_avatar) {
            wallId = wId;
            senderId = sId;
            message = msg;
            this.senderName = sender_name;
            this.senderLevel = sender_level;
            this.senderAvatar = sender_avatar;
        }

        public string GetSenderName() {
            return this.senderName;
        }

        public int GetSenderLevel() {
            return this.senderLevel;
        }

        public int GetSenderAvatar() {
            return this.senderAvatar;
        }

        public long GetWallId() {
            return wallId;
        }
        public long GetSenderId() {
            return senderId;
        }
        public IMessage GetMessage() {
            return message;
        }

        /// <summary>
        /// Looks the sender up in the user manager on each call instead of storing it.
        /// </summary>
        public Veltafen.Data.UserData GetSender() {
            return Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetUser(senderId);
		}

        public EntryType GetEntryType() {
            return EntryType.Message;
        }

        public long GetEntryId() {
            // Returns the wall id, so Wall.SetCompletedStatus and GetStatus match a message entry
            // whenever the requested entry id equals that wall id.
            return GetWallId();
        }

        /// <summary>
        /// A message has nothing to complete, so this does nothing.
        /// </summary>
        public void SetCompletedStatus() {  
        }
        public int GetStatus() {
            return 0;
        }
    }
}
