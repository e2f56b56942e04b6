/*
 * Makes a spot follow the pointer with smoothing while no window is open, and passes the spot's
 * position to its material as texture coordinates.
 */
using UnityEngine;

public class NightSpot : MonoBehaviour {

	private Vector3 currentPosition = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	
	private Vector3 touchPos = Vector3.zero;
	
		
	private Vector2 TransformCoord(Vector2 pos) { 
		// Maps a 4096 by 3072 area centred on the origin to u from 0 to 1 and v from 1 to 2.
		// Example: (0, 0) gives u 0.5 and v 1.5, and (-2048, -1536) gives u 0 and v 1.
		float u = ((pos.x + 2048) / 4096);
		float v = ((pos.y + 1536) / 3072) + 1; 
		return new Vector2(u, v); 
	}
	
	public void SetSpot(Vector2 pos) {
		currentPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
		
		//Вычисление координат в текстуре
		Vector2 textPosition = TransformCoord(pos);

		
		renderer.material.SetFloat("_U", textPosition.x);
		renderer.material.SetFloat("_V", textPosition.y);
	}
	
	void Update () {
		
		
		if(!Game.GetWindowState().ExistWindows()) {
			if (Application.platform == RuntimePlatform.IPhonePlayer && Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);			
				touchPos = Singleton<PinchCamera>.GetSingleton(false).camera.ScreenToWorldPoint(touch.position);
				touchPos += new Vector3(100, 100, 0);
			}
			
			touchPos = Singleton<PinchCamera>.GetSingleton(false).camera.ScreenToWorldPoint(Input.mousePosition);
			touchPos += new Vector3(100, 100, 0);
				
			// SmoothDamp with a 0.1 s smoothing time eases the spot toward the offset pointer
			// target. currentVelocity carries over between frames, and SetSpot stores the new
			// currentPosition.
			Vector3 spotPos = Vector3.SmoothDamp(currentPosition, new Vector3(touchPos.x, touchPos.y, transform.localPosition.z), ref currentVelocity, 0.1f);						
			
			
			SetSpot(new Vector2(spotPos.x, spotPos.y));	
		}
		
	}
	
	public static void Create() {
		GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetNightSpotPrefab(), 0, 0, -49);		
	}
}
