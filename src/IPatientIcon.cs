/*
 * Patient icon contract that binds one PatientData to a room id and can return both.
 */
using Veltafen.DataResources;

public interface IPatientIcon
{
	void Init(PatientData patient, int RoomId);

	PatientData GetData();
	int GetRoomId();
}
