/*
 * Immutable description of a requested item: a numeric item id and a game id string. The views
 * build the localization key gameId plus "_name" from the game id.
 */
using System;

namespace Veltafen.Network
{
    public class RequestItem
    {
        private int itemId;
        private String gameId;

        public RequestItem(int itemId, String gameId)
        {
            this.itemId = itemId;
            this.gameId = gameId;
        }

        public int GetItemId()
        {
            return itemId;
        }
        public String GetGameId()
        {
            return gameId;
        }
    }
}
