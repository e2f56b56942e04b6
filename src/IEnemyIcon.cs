/*
 * Enemy icon contract that binds one EnemyData to a room id and can return both.
 */
using Veltafen.DataResources;

public interface IEnemyIcon
{
	void Init(EnemyData enemy, int RoomId);

	EnemyData GetData();
	int GetRoomId();
}
