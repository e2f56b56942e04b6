/*
 * Holds one wall message as private fields: sender details, message id and text, and an attached
 * item request with its status.
 */
namespace Veltafen.WallApi
{
    using UnityEngine;
    
    public class Message {
        private long senderId;
        private string senderName;
        private int senderLevel;
        private int senderAvatar;
        private long messageId;
        private string messageText;
        private long requestId;
        /// <summary>
        /// The requested item is recorded twice, as an integer id and as a string game id.
        /// </summary>
        private int requestItemId;
        private string requestItemGameId;
        private int requestStatus;
    }
}
