/*
 * Immutable wall message made of an id and its text; Wall.RemoveEntry finds entries to delete by
 * that id.
 */
namespace Veltafen.Network
{
    public class Message : IMessage
    {
        private long msgId;
        private string msgText;

        public Message(long id, string text)
        {
            msgId = id;
            msgText = text;
        }
        public long GetId()
        {
            return msgId;
        }
        public string GetText()
        {
            return msgText;
        }
    }
}
