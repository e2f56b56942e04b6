/*
 * Shows map planks for opened locations and door sprites for locations still closed, using the
 * player's location manager. MapPlanksManager sets both arrays at Start and refreshes all of them
 * on every room-state-change notification received through its RoomStateChangedHandler. MapDoor
 * wraps a sprite tied to one location id.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Game/Map/Door")]
[RequireComponent(typeof(SpriteBase))]
public class MapDoor : MonoBehaviour
{
    [SerializeField]
    private int dependentLocationId;

    public int GetLocationId()
    {
        return dependentLocationId;
    }

    public void Hide()
    {
        // SpriteBase.Hide(true) hides the sprite; Show passes false to reveal it.
        gameObject.GetComponent<SpriteBase>().Hide(true);
    }

    public void Show()
    {
        gameObject.GetComponent<SpriteBase>().Hide(false);
    }
}

[AddComponentMenu("Game/Map/Plank Manager")]
[RequireComponent(typeof(RoomStateChangedHandler))]
public class MapPlanksManager : Singleton<MapPlanksManager> 
{
    [SerializeField]
    private MapPlank[] planks;

    [SerializeField]
    private MapDoor[] doors;

	void Start () 
    {
        // Syncing happens before the handler is registered, so the map matches the current
        // location state from the first frame.
        UpdatePlanks();
        UpdateDoors();

        GetComponent<RoomStateChangedHandler>().RegisterAction(OnRoomStateChanged);
	}

    private void UpdatePlanks()
    {
        for(int i = 0; i < planks.Length; ++i)
        {
            bool isOpened = Game.GetPlayerLocationsManager().IsOpened(planks[i].GetLocationId());

            if(isOpened)
            {
                planks[i].Show();
            }
            else
            {
                planks[i].Hide();
            }
        }
    }
    
    private void UpdateDoors()
    {
        for (int i = 0; i < doors.Length; ++i)
        {
            bool isOpened = Game.GetPlayerLocationsManager().IsOpened(doors[i].GetLocationId());

            if (isOpened)
            {
                // Doors work the other way round from planks: an opened location hides its door.
                doors[i].Hide();
            }
            else
            {
                doors[i].Show();
            }
        }
    }

    /// <summary>
    /// Both arguments are ignored. Every plank and door is checked again, so a single change costs
    /// a full pass over both arrays.
    /// </summary>
    private void OnRoomStateChanged(int locationId, bool isOpened)
    {
        UpdatePlanks();
        UpdateDoors();
    }
}
