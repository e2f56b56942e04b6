/*
 * Tags a scene position with an inspector-set room id and marks it with a red sphere gizmo.
 */
using UnityEngine;

public class MapRoomPosition : MonoBehaviour {

	[SerializeField]
	private int roomId;

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (transform.position, 6f);
	}

	public int GetRoomId() {
		return roomId;
	}
}
