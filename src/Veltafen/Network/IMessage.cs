/*
 * Message contract: a long id and the message text.
 */
namespace Veltafen.Network
{
    public interface IMessage
    {
        long GetId();
        string GetText();
    }
}
