/*
 * Makes a spawned patient touchable: when a touch raycast hits this object and no window is open,
 * it opens a patient reward panel for its patient and room.
 */
using UnityEngine;
using Veltafen.DataResources;
using System;

public class PatientGameObject : MonoBehaviour
{
	private PatientData data;

	private int roomId;

	public void Init(PatientData data, int roomId)
	{
		// A GUID suffix makes the name unique, so the raycast name check in OnTouch matches only
		// this instance.
		name += Guid.NewGuid().ToString();
		this.data = data;
		this.roomId = roomId;

		GetComponent<InputHandler>().RegisterAction(OnTouch);
	}

	private void OnTouch(Vector2 position)
	{
		if (SceneUtils.PinchCameraRaycastName(position) == name
			&& !Game.GetWindowState().ExistWindows())
		{
			GameObject panelObj = (GameObject)Instantiate(
						PrefabsHolder.GetPatientRewardPanelPrefab(), new Vector3(0, 120.0f, -35.0f), Quaternion.identity);

			panelObj.GetComponent<PatientRewardPanel>().Init(new PatientRewardPanel.InitData{Patient = data, RoomId = roomId});
			panelObj.GetComponent<PatientRewardPanel>().Show(null);
		}
	}

	public PatientData GetData()
	{
		return data;
	}

	public int GetRoomId()
	{
		return roomId;
	}
}
