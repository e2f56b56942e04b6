/*
 * Creates spot overlays whose material gets the spot centre as texture coordinates. It can also
 * surround the spot with box colliders that cover the rest of a 2048 by 1534 area. Each spot
 * carries an integer id, so RemoveSpot can destroy every spot with that id.
 */
using UnityEngine;

public class Spot : MonoBehaviour {
	
	/// <summary>
	/// Area edges in the same units as spot positions, centred on the origin. The colliders fill
	/// the space between these edges and the spot.
	/// </summary>
	private const float DownBorder = -767f;
	private const float UpBorder = 767f;
	private const float RightBorder = 1024f;
	private const float LeftBorder = -1024f;
	
	private int spotId = 0;
	
	/// <summary>
	/// Maps a 4096 by 3072 area centred on the origin to u from 0 to 1 and v from 1 to 2, the same
	/// mapping the other spot classes use.
	/// </summary>
	private Vector2 TransformCoord(Vector2 pos) { 
		float u = ((pos.x + 2048) / 4096);
		float v = ((pos.y + 1536) / 3072) + 1; 
		return new Vector2(u, v); 
	}
	
	public void SetSpot(Vector2 pos) {
		//Вычисление координат в текстуре		
		Vector2 textPosition = TransformCoord(pos);		
		
		renderer.material.SetFloat("_U", textPosition.x);
		renderer.material.SetFloat("_V", textPosition.y);
	}
	
	public int GetId() {
		return spotId;
	}
	
	public void SetId(int sid) {
		spotId = sid;
	}
		
	/// <summary>
	/// Keeps the prefab's local x and y and sets only z. No id is assigned, so it stays 0.
	/// </summary>
	public static void CreateSpot(float spotZ, Transform parent, Vector2 spotPos) {
		GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetSpotPrefab(), 0, 0, 0);		
		if(parent) {
			obj.transform.parent = parent;
		}
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, spotZ);		
		obj.GetComponent<Spot>().SetSpot(spotPos);
	}
	
	public static GameObject CreateSpot(int sid, float spotZ, Transform parent, Vector2 spotPos, bool createColliders, Vector2 spotSize) {
		GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetSpotPrefab(), 0, 0, 0);		
		if(parent) {
			obj.transform.parent = parent;
		}
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, spotZ);		
		obj.GetComponent<Spot>().SetSpot(spotPos);
		obj.GetComponent<Spot>().SetId(sid);
		
		//Создаём коллайдеры
		//На размер спота по иксу и игрику рассчитать коллайдеры так, чтобы покрыть весь экран кроме спота
		
		
		if(createColliders) {
			//Низ
			if(spotPos.y - spotSize.y * 0.5f > DownBorder) {
				// A bottom strip is made only when the spot's lower edge lies above the bottom
				// border. Its centre is the midpoint between that edge and the border, and its
				// height is their distance. Example: y 0 and height 200 give an edge at -100, a
				// centre at -433.5 and a height of 667.
				GameObject downObj = new GameObject("Down Spot Collider", typeof(BoxCollider));
				float cX = 0;
				float cY = (spotPos.y - spotSize.y * 0.5f + DownBorder)*0.5f;
				float sX = 2048f;
				float sY = Mathf.Abs(DownBorder - (spotPos.y - spotSize.y * 0.5f));
				downObj.transform.parent = obj.transform;
				downObj.transform.localPosition = new Vector3(cX, cY, 0);
				downObj.GetComponent<BoxCollider>().size = new Vector3(sX, sY, 0);
			}
			
			//Верх
			if(spotPos.y + spotSize.y * 0.5f < UpBorder) {
				// The top strip mirrors the bottom one. Both are 2048 wide, so they also cover the
				// corners.
				GameObject upObj = new GameObject("Up Spot Collider", typeof(BoxCollider));
				float cX = 0;
				float cY = (spotPos.y + spotSize.y * 0.5f + UpBorder)*0.5f;
				float sX = 2048f;
				float sY = Mathf.Abs(UpBorder - (spotPos.y + spotSize.y * 0.5f));
				upObj.transform.parent = obj.transform;
				upObj.transform.localPosition = new Vector3(cX, cY, 0);
				upObj.GetComponent<BoxCollider>().size = new Vector3(sX, sY, 0);
			}
			
			
			//Право
			if(spotPos.x + spotSize.x * 0.5f < RightBorder) {
				// Example: x 500 and width 200 give an edge at 600, a centre at 812 and a width of
				// 424. The side strips are 1534 tall, so they overlap the top and bottom strips.
				GameObject rightObj = new GameObject("Right Spot Collider", typeof(BoxCollider));
				float cX = (spotPos.x + spotSize.x * 0.5f + RightBorder)*0.5f;
				float cY = 0f;				
				float sX = Mathf.Abs(RightBorder - (spotPos.x + spotSize.x * 0.5f));
				float sY = 1534f;
				rightObj.transform.parent = obj.transform;
				rightObj.transform.localPosition = new Vector3(cX, cY, 0);
				rightObj.GetComponent<BoxCollider>().size = new Vector3(sX, sY, 0);
			}
			
			//Лево
			if(spotPos.x - spotSize.x * 0.5f > LeftBorder) {
				GameObject leftObj = new GameObject("Left Spot Collider", typeof(BoxCollider));
				float cX = (spotPos.x - spotSize.x * 0.5f + LeftBorder)*0.5f;
				float cY = 0f;				
				float sX = Mathf.Abs(LeftBorder - (spotPos.x - spotSize.x * 0.5f));
				float sY = 1534f;
				// All colliders are children of the spot and have zero depth, so they move and are
				// destroyed with it.
				leftObj.transform.parent = obj.transform;
				leftObj.transform.localPosition = new Vector3(cX, cY, 0);
				leftObj.GetComponent<BoxCollider>().size = new Vector3(sX, sY, 0);
			}
		}
		return obj;
	}
	
	public static GameObject CreateSpot(int sid, float spotZ, Vector2 spotPos, bool createColliders, Vector2 spotSize) {
		return CreateSpot(sid, spotZ, null, spotPos, createColliders, spotSize);
	}
	
	/// <summary>
	/// Destroys every spot with this id, even when several share it. An id that no spot has does
	/// nothing.
	/// </summary>
	public static void RemoveSpot(int sid) {
		foreach(Spot id in SceneUtils.FindObjectsOfType<Spot>()) {
			if(id.GetId() == sid) {
				Destroy(id.gameObject);
			}
		}
	}
}
