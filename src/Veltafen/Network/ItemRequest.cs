/*
 * Immutable pairing of a RequestItem with an integer status, both fixed at construction; the views
 * build one from a request entry.
 */
namespace Veltafen.Network
{
    public class ItemRequest : IRequest
    {
        private RequestItem item;
        private int status;

        public ItemRequest(RequestItem ri, int stat) {
            item = ri;
            status = stat;
        }

        public RequestItem GetItem() {
            return item;
        }
        public int GetStatus() {
            return status;
        }
    }
}
