/*
 * A spot overlay that passes four spot centres to its material as texture coordinates. Unlike the
 * other spot classes, it has no id.
 */
using UnityEngine;

public class Spot4 : MonoBehaviour {

	/// <summary>
	/// Maps a 4096 by 3072 area centred on the origin to u from 0 to 1 and v from 1 to 2.
	/// </summary>
	private Vector2 TransformCoord(Vector2 pos) { 
		float u = ((pos.x + 2048) / 4096);
		float v = ((pos.y + 1536) / 3072) + 1; 
		return new Vector2(u, v); 
	}
	
	/// <summary>
	/// Needs at least four positions, and any entries after the fourth are ignored.
	/// </summary>
	public void SetSpot(Vector2[] pos) {
		//Вычисление координат в текстуре		
		Vector2 textPosition1 = TransformCoord(pos[0]);
		Vector2 textPosition2 = TransformCoord(pos[1]);
		Vector2 textPosition3 = TransformCoord(pos[2]);
		Vector2 textPosition4 = TransformCoord(pos[3]);
		
		renderer.material.SetFloat("_U1", textPosition1.x);
		renderer.material.SetFloat("_V1", textPosition1.y);
		renderer.material.SetFloat("_U2", textPosition2.x);
		renderer.material.SetFloat("_V2", textPosition2.y);
		renderer.material.SetFloat("_U3", textPosition3.x);
		renderer.material.SetFloat("_V3", textPosition3.y);
		renderer.material.SetFloat("_U4", textPosition4.x);
		renderer.material.SetFloat("_V4", textPosition4.y);
	}
		
	/// <summary>
	/// The prefab's local x and y are kept and only z is set, so the spot's placement comes from
	/// the texture coordinates, not from its transform.
	/// </summary>
	public static void CreateSpot(float spotZ, Transform parent, Vector2[] spotPos) {
		GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetSpot4Prefab(), 0, 0, 0);		
		if(parent) {
			obj.transform.parent = parent;
		}
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, spotZ);		
		obj.GetComponent<Spot4>().SetSpot(spotPos);
	}	
}
