/*
 * One user's wall: an id plus a list of entries. The constructor keeps the list it is given and
 * GetEntries returns that same list, so a change made through either reference shows up in both.
 */
using System.Collections.Generic;

namespace Veltafen.Network
{
    public class Wall
    {
        private long wallId;
        private List<IWallEntry> entries;

        public Wall(long wallId, List<IWallEntry> entries)
        {
            this.wallId = wallId;
            this.entries = entries;
        }

        public long GetId()
        {
            return this.wallId;
        }

        public IWallEntry AddEntry(long sender, long msgId, string text, string sender_name, int sender_level, int sender_avatar)
        {
            // AddEntry always creates a message entry; request entries come in through the list
            // itself.
            IWallEntry we = new MessageWallEntry(this.wallId, sender, new Message(msgId, text), sender_name, sender_level, sender_avatar);
            entries.Add(we);
            return we;
        }

        public void Print()
        {
        }

        public List<IWallEntry> GetEntries()
        {
            return entries;
        }

        public void RemoveEntry(long msgId)
        {
            // Matches are collected first and removed in a second pass, because removing from a
            // List while enumerating it throws.
            var toDelete = new List<IWallEntry>();
            foreach (IWallEntry we in entries)
            {
                if (we.GetMessage().GetId() == msgId)
                {
                    toDelete.Add(we);
                }
            }
            foreach (IWallEntry we in toDelete)
            {
                entries.Remove(we);
            }
        }

        public void SetCompletedStatus(long entryId) {
            // Every matching entry is marked, not just the first one.
            foreach (IWallEntry we in entries)
            {
                if (we.GetEntryId() == entryId)
                {
                    we.SetCompletedStatus();
                }
            }
        }

        public int GetStatus(long entryId)
        {
            foreach (IWallEntry we in entries)
            {
                if (we.GetEntryId() == entryId)
                {
                    return we.GetStatus();
                }
            }
            // A result of 0 here looks the same as a completed request's status.
            return 0;
        }
    }
}
