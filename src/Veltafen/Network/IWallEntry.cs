/*
 * Wall entry contract. It provides the entry, wall and sender ids, sender data and message, the
 * entry kind, and an integer status that can be set to completed.
 */
using Veltafen.Data;

namespace Veltafen.Network
{
    public interface IWallEntry
    {
        long GetEntryId();
        long GetWallId();
        long GetSenderId();
        UserData GetSender();
        IMessage GetMessage();
        EntryType GetEntryType();
        void SetCompletedStatus();
        int GetStatus();

        #region --------------<<< SENDER PROPERTIES >>>--------------

        string GetSenderName();
        int GetSenderLevel();
        int GetSenderAvatar();

        #endregion
    }
}
