/*
 * Drives a room label on the map. It shows a lock or transparent texture depending on whether the
 * location is opened, lays out icons for the enemies affecting the location, opens the enter-room
 * panel when tapped, and makes the label jump now and then. Setup runs in Init on the first
 * Update. Killing an enemy triggers Reinit, which refreshes the lock and rebuilds the icons, while
 * a room-state change for this location updates the lock texture.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Veltafen.Data;
using Veltafen.DataResources;



/// <summary>
/// MapRoomNamePointer is room label in map view, indicates if room open or locked, and display debuffing enemies on map.
/// </summary>
[AddComponentMenu("Game/Objects/Map Room Name Pointer")]
[RequireComponent(typeof(InputHandler))]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(EnemyKilledHandler))]
public class MapRoomNamePointer : MonoBehaviour
{
	/// <summary>
	/// Id used for the lock state, the location name, the enemy list and the stored records.
	/// </summary>
	[SerializeField] private int locationId = 0;
	[SerializeField] private SpriteText locationNameText;
	/// <summary>
	/// Local position of the first enemy icon, also drawn as a red gizmo sphere in the editor.
	/// </summary>
	[SerializeField] private Vector3 startDebuffIconPosition;
	[SerializeField] private SpriteBase lockTex;
	/// <summary>
	/// Shift toward positive x applied to the name text when the location is shown locked.
	/// </summary>
	const float XOff = 19.1F;
	/// <summary>
	/// Distance between icon centers; icons are 72 wide, which leaves a 3-unit gap between them.
	/// </summary>
	const float iconSpace = 75F;
	
	private List<GameObject> debuffIcons = new List<GameObject>();
	/// <summary>
	/// Guards Update so that Init runs only once.
	/// </summary>
	private bool initialized = false;
	
	void OnRoomStateChanged(int rid, bool state)
	{
		if (rid == locationId)
		{
			if (Game.GetPlayerLocationsManager().IsOpened(locationId))
			{
				lockTex.SetTex(TexturesHolder.GetTransparentTexture());
			}
			else
			{
				lockTex.SetTex(TexturesHolder.GetLockTexture());
				locationNameText.transform.localPosition = new Vector3(locationNameText.transform.localPosition.x+XOff, locationNameText.transform.localPosition.y, locationNameText.transform.localPosition.z);
			}		
		}
	}
	
	void Init()
	{
		// Состояние
		if (Game.GetPlayerLocationsManager().IsOpened(locationId))
		{
			lockTex.SetTex(TexturesHolder.GetTransparentTexture());
		}
		else
		{
			lockTex.SetTex(TexturesHolder.GetLockTexture());
			locationNameText.transform.localPosition = new Vector3(locationNameText.transform.localPosition.x+XOff, locationNameText.transform.localPosition.y, locationNameText.transform.localPosition.z);
		}
		GetComponent<RoomStateChangedHandler>().RegisterAction(OnRoomStateChanged);

		// Without an EnemyManager, the error is logged and the touch handler, the enemy-killed
		// handler and the jump animation are never set up, so the label ignores taps.
		if (Singleton<EnemyManager>.GetSingleton(false))
		{
			ClearIcons();
			
			Location location = Res.GetLocationManager().GetLocation(locationId);
			List<ActiveEnemy> enemies = Singleton<EnemyManager>.GetSingleton(false).GetEnemiesWhichAffectOnLocation(locationId);
			
			locationNameText.Text = location.GetName();
			for (int i = 0; i < enemies.Count; i++)
			{
				// Icons run along x from startDebuffIconPosition. With a start x of 10, the third
				// enemy (i = 2) is placed at 10 + 2 × 75 = 160, and all icons share the same y and
				// z.
				float x = startDebuffIconPosition.x + i * iconSpace;
				float y = startDebuffIconPosition.y;
				float z = startDebuffIconPosition.z;
				EnemyData enemyData = Res.GetNpcResourceManager().GetEnemy(enemies[i].EnemyId);
				GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetEmptySpritePrefab(), 0f, 0f, 0f);
				SpriteBase sprite = obj.GetComponent<SpriteBase>();
				sprite.SetSize(72f, 72f);
				sprite.SetTex(enemyData.GetRoomNameTexture());
				obj.transform.parent = transform;
				obj.layer = gameObject.layer;
				obj.transform.localPosition = new Vector3(x, y, z);
				debuffIcons.Add(obj);
			}
			
			// Регистрация коллбека
			GetComponent<InputHandler>().RegisterAction(OnTouch);
			GetComponent<EnemyKilledHandler>().RegisterAction(OnKilledEnemy);
			
			StartCoroutine(Cor());
		}else
		{
			Debug.LogError("Enemy Manager not founded");
		}


	}

	/// <summary>
	/// Unlike Init, it neither moves the name text nor registers handlers.
	/// </summary>
	private void Reinit()
	{
		if (Game.GetPlayerLocationsManager().IsOpened(locationId))
		{
			lockTex.SetTex(TexturesHolder.GetTransparentTexture());
		}
		else
		{
			lockTex.SetTex(TexturesHolder.GetLockTexture());
		}
		
		ClearIcons();
		
		Location location = Res.GetLocationManager().GetLocation(locationId);
		List<ActiveEnemy> enemies = Singleton<EnemyManager>.GetSingleton(false).GetEnemiesWhichAffectOnLocation(locationId);
		
		locationNameText.Text = location.GetName();
		for (int i = 0; i < enemies.Count; i++)
		{
			float x = startDebuffIconPosition.x + i * iconSpace;
			float y = startDebuffIconPosition.y;
			float z = startDebuffIconPosition.z;
			EnemyData enemyData = Res.GetNpcResourceManager().GetEnemy(enemies[i].EnemyId);
			GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetEmptySpritePrefab(), 0f, 0f, 0f);
			SpriteBase sprite = obj.GetComponent<SpriteBase>();
			sprite.SetSize(72f, 72f);
			sprite.SetTex(enemyData.GetRoomNameTexture());
			obj.transform.parent = transform;
			obj.layer = gameObject.layer;
			obj.transform.localPosition = new Vector3(x, y, z);
			print ("enemy added to list");
			debuffIcons.Add(obj);
		}
	}
	
	private void ClearIcons(){
		foreach(GameObject go in debuffIcons)
		{
			print ("destroy icon");
			Destroy(go);
		}
		// A fresh list replaces the old one, whose entries now refer to destroyed objects.
		debuffIcons = new List<GameObject>();
	}
	
	/// <summary>
	/// Opens the enter-room panel with the location's stored records only when the pinch-camera
	/// raycast hits this label, input is unlocked and no window is open.
	/// </summary>
	private void OnTouch(Vector2 pos)
	{
		if (SceneUtils.PinchCameraRaycastName(pos) == gameObject.name)
		{
			if (!Game.GetGameState().IsInputLocked())
			{
				if (!Game.GetWindowState().ExistWindows())
				{
					List<RecordData> records = Game.StorageManager.GetRecordsManager().GetRecords(locationId);
					
					EnterRoomPanel.InitData data = new EnterRoomPanel.InitData()
					{
						LocationId = locationId,
						Records = records
					};
					
					EnterRoomPanel.Create(data);
				}
			}
		}

	}

	private void OnKilledEnemy(string enemyId)
	{
		print ("reinit called");
		Reinit();
	}

	void Update()
	{
		if (!initialized)
		{
			initialized = true;
			Init();
		}
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(startDebuffIconPosition), 6.0f);
	}
	
	/// <summary>
	/// Builds a 0.6-second Jump clip that lifts the label 30 units at 0.3 seconds and brings it
	/// back, then replays it without end at random intervals.
	/// </summary>
	private IEnumerator Cor()
	{
		if (!animation)
		{
			gameObject.AddComponent<Animation>();
		}
		
		AnimationClip clip = animation.GetClip("Jump");
		
		if (clip)
			animation.RemoveClip(clip);
		
		// The keyframes capture the current local position, so each jump returns the label to
		// where it stood when the coroutine started.
		Keyframe[] xFrames = new Keyframe[]{ new Keyframe(0.0f, transform.localPosition.x), new Keyframe(0.3f, transform.localPosition.x), new Keyframe(0.6f, transform.localPosition.x)};
		Keyframe[] yFrames = new Keyframe[]{ new Keyframe(0.0f, transform.localPosition.y), new Keyframe(0.3f, transform.localPosition.y+30), new Keyframe(0.6f, transform.localPosition.y)};
		Keyframe[] zFrames = new Keyframe[]{ new Keyframe(0.0f, transform.localPosition.z), new Keyframe(0.3f, transform.localPosition.z), new Keyframe(0.6f, transform.localPosition.z)};
		
		AnimationCurve xc = new AnimationCurve(xFrames);
		AnimationCurve yc = new AnimationCurve(yFrames);
		AnimationCurve zc = new AnimationCurve(zFrames);
		
		AnimationClip nclip = new AnimationClip();
		nclip.SetCurves(typeof(Transform), new string[3]{"localPosition.x", "localPosition.y", "localPosition.z"}, new AnimationCurve[3]{xc, yc, zc});
		animation.AddClip(nclip, "Jump");
		
		while(true)
		{
			// The wait is 10 seconds plus up to 30 more; for example, a Random.value of 0.5 gives
			// 10 + 0.5 × 30 = 25 seconds.
			yield return new WaitForSeconds(10+UnityEngine.Random.value*30);
			animation.Play("Jump");
		}
	}

}
