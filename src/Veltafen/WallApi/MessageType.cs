/*
 * Wall message kinds stored as int, in which Message is 0 and Request follows as 1.
 */
namespace Veltafen.WallApi
{
    public enum MessageType : int
    {
        Message = 0,
        Request
    }
}
