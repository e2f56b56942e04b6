/*
 * Makes a map marker open the enter-room panel for its location when tapped, filled with the
 * location's stored records. While input is locked, only specific manual steps react: step
 * "ms_204" on location 14 and step "ms_102" on location 9 pass the tap to ManualManager instead.
 * ShowEnterPanelForLocation builds the same panel for any location id without needing a marker.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.PlayerAPI;
using Veltafen.DataResources;
using Veltafen.Data;

/// <summary>
/// This class shows room for search
/// </summary>
[AddComponentMenu("Game/Objects/Search room marker")]
[RequireComponent(typeof(InputHandler))]
public class SearchRoomMarker : MonoBehaviour
{
	public int locationId = 0;
	
	void Start()
	{
		GetComponent<InputHandler>().RegisterAction(OnTouch);
	}

	/// <summary>
	/// Listenes for add touch.
	/// </summary>
	/// <param name="pos"> touch position </param>
	private void OnTouch(Vector2 pos)
	{
		if (SceneUtils.PinchCameraRaycastName(pos) == gameObject.name)
		{
			if (!Game.GetGameState().IsInputLocked())
			{
				// The tap is acted on only if no window is open, the main-camera raycast hits
				// nothing and the first search of the manual is completed.
				if (!Game.GetWindowState().ExistWindows() && string.IsNullOrEmpty(SceneUtils.MainCameraRaycastName(pos)))
				{
					if (Game.GetManualManager().IsFirstSearchCompleted())
					{
						ShowEnterRoomPanel();
					}
				}
			}
			else
			{
				// Under locked input these two cases are the only taps handled, and any other step
				// or location is ignored.
				if (Game.GetManualManager().GetCurrentStep() == "ms_204" && !Game.GetWindowState().ExistWindows() && locationId == 14)
				{
					EnterRoomPanel.InitData data = new EnterRoomPanel.InitData()
					{
						LocationId = locationId,
						Records = Game.StorageManager.GetRecordsManager().GetRecords(locationId)
					};
					
					Game.GetManualManager().click_on_showers_room_when_ms_204(data);
				}
				else if (Game.GetManualManager().GetCurrentStep() == "ms_102" && !Game.GetWindowState().ExistWindows() && locationId == 9)
				{
					Game.GetManualManager().click_on_location9_when_ms_102();
				}
			}
		}
	}
	
	public void ShowEnterRoomPanel()
	{
		List<RecordData> records = Game.StorageManager.GetRecordsManager().GetRecords(locationId);
		
		EnterRoomPanel.InitData data = new EnterRoomPanel.InitData()
		{
			LocationId = locationId,
			Records = records
		};
		
		EnterRoomPanel.Create(data);
	}
	
	public int GetLocationId()
	{
		return locationId;
	}
	
	public static void ShowEnterPanelForLocation(int locId)
	{
		List<RecordData> records = Game.StorageManager.GetRecordsManager().GetRecords(locId);
		
		EnterRoomPanel.InitData data = new EnterRoomPanel.InitData()
		{
			LocationId = locId,
			Records = records
		};
		
		EnterRoomPanel.Create(data);
	}
}
