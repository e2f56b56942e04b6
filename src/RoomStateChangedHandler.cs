/*
 * Relays a room state change, made of the location id and whether it is now opened, to the action
 * registered through BaseHandler; nothing happens when no action is set.
 */
using UnityEngine;

[AddComponentMenu("Map/Room State Changed Handler")]
public class RoomStateChangedHandler : BaseHandler<System.Action<int, bool>>
{
    public void OnRoomStateChanged(int locationId, bool isOpened)
    {
        if (action != null)
        {
            action(locationId, isOpened);
        }
    }
}
