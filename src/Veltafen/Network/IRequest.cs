/*
 * Request contract: the request item and an integer status.
 */
namespace Veltafen.Network
{
    public interface IRequest
    {
        RequestItem GetItem();
        int GetStatus();
    }
}
