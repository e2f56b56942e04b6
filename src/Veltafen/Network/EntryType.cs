/*
 * Wall entry kinds stored as int, in which Message is 0 and Request follows as 1.
 */
namespace Veltafen.Network
{
    public enum EntryType : int
    {
        Message = 0,
        Request
    }
}
