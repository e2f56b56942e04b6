/*
 * A spot overlay that passes two spot centres to its material, each turned into texture
 * coordinates, and carries an id.
 */
using UnityEngine;

public class Spot2 : MonoBehaviour {
	
	private int spotId = 0;
	
	public void SetId(int sid) {
		spotId = sid;
	}
	
	public int GetId() {
		return spotId;
	}
	
	private Vector2 TransformCoord(Vector2 pos) { 
		float u = ((pos.x + 2048) / 4096);
		float v = ((pos.y + 1536) / 3072) + 1; 
		return new Vector2(u, v); 
	}
	
	/// <summary>
	/// Only the first two entries are read, so the array needs at least two.
	/// </summary>
	public void SetSpot(Vector2[] pos) {	
		//Вычисление координат в текстуре
	
		Vector2 textPosition1 = TransformCoord(pos[0]);
		Vector2 textPosition2 = TransformCoord(pos[1]);
		
		renderer.material.SetFloat("_U1", textPosition1.x);
		renderer.material.SetFloat("_V1", textPosition1.y);
		renderer.material.SetFloat("_U2", textPosition2.x);
		renderer.material.SetFloat("_V2", textPosition2.y);
	}
	
	/// <summary>
	/// Keeps the prefab's local x and y, sets only z, and parents the spot under parent when one is
	/// given.
	/// </summary>
	public static void CreateSpot(int sid, float spotZ, Transform parent, Vector2[] spotPos) {
		GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetSpot2Prefab(), 0, 0, 0);		
		if(parent) {
			obj.transform.parent = parent;
		}
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, spotZ);		
		obj.GetComponent<Spot2>().SetSpot(spotPos);
		obj.GetComponent<Spot2>().SetId(sid);
	}	
}
