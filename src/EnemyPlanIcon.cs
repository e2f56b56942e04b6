/*
 * Tracks enemies alive in the game and their icons on the map plan. ActiveEnemyProcessor keeps the
 * enemy and room records and mirrors them into the ActiveEnemiesPanel when one exists. It saves
 * through EnemyManager when enemies are added or removed by room, and on a kill it removes the
 * icon or hallway object for the current location before updating quests. EnemyPlanIcon sits on
 * each map icon: it loops along its room's path, leaves alternating step marks and opens the kill
 * panel when tapped.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;
using System.Collections;

public class EnemyPlanIcon : MonoBehaviour, IEnemyIcon {
	private EnemyData	data;
	private int			roomId;

	private GameObject	s1;
	private GameObject	s2;
	
	private GameObject[] stepPrefabs;
	
	private LoopByPathAnimatable loop;
	
	/// <summary>
	/// Made by CorSteps and parented to PlanBackground rather than to this icon, so OnDestroy must
	/// remove them itself.
	/// </summary>
	private GameObject[] stepObjs;
	
	/// <summary>
	/// Must run before CorSteps, which reads stepPrefabs.
	/// </summary>
	private void InitSteps()
	{
		s1							= null;
		s2							= null;
		
		Utils.LoadPrefab (ref s1, "Prefabs/Step1");
		Utils.LoadPrefab (ref s2, "Prefabs/Step2");

		stepPrefabs					= new GameObject[] {s1, s2};
	}

    /// <summary>
    /// Removes arrow 107 first so repeated calls never stack arrows; a new one is attached only for
    /// enemy E0001 while quest MQ0004 is running.
    /// </summary>
    public void CreateArrow()
    {
		Debug.Log(data.GetId());
        ManualArrow.DestroyArrow(107);
        if (data.GetId() == "E0001")
        {
            Quest q = Game.GetQuestManager().GetQuest("MQ0004");
            if (q.IsRunning())
            {
                ManualArrow.ManualArrowData mad = new ManualArrow.ManualArrowData();
                mad.NeedDestroy = false;
                mad.MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown;
                mad.Type = ManualArrow.ArrowType.Tap;
                mad.ArrowId = 107;
                
                ManualArrow.Create(mad, new Vector3(0, 200, -0.2f), transform);
            }
        }
    }
    
    void OnDestroy()
    {
        Debug.Log("EnemyPlanIcon : OnDestroy : Enemy Icon Destroed");
        
        // The steps are not children of this icon, so without this loop they would stay on the
        // plan after the icon is gone.
        if (stepObjs != null)
        {
            foreach (GameObject go in stepObjs)
            {
                if (go)
                    GameObject.Destroy(go);
            }
            stepObjs					= null;
        }
        
        s1              			= null;
        s2             				= null;

        stepPrefabs 				= null;
    }

	/// <summary>
	/// The appended GUID gives the object a unique name, which OnTouch compares with the raycast
	/// hit. InputHandler must already be on the object, as the processor adds it before Init. Path
	/// animation and steps start only when a PlanBackground exists.
	/// </summary>
	public void Init(EnemyData data, int roomId)
	{
		name += Guid.NewGuid().ToString();

		this.data		= data;
		this.roomId		= roomId;
		
		loop = GetComponent<LoopByPathAnimatable> ();
		
		if (!loop)
			loop = gameObject.AddComponent<LoopByPathAnimatable> ();

		InitSteps ();

		PlanBackground pb			= Singleton<PlanBackground>.GetSingleton(false);
		
		if (pb)
		{
			Vector3[]				positions = Singleton<EnemyManager>.GetSingleton(false).GetPlanPath(roomId);

			transform.parent		= pb.transform;
			loop.Animate(positions, GetArray(positions.Length, 8.0f));

            StartCoroutine(CorSteps());
		}
		
		GetComponent<InputHandler>().RegisterAction(OnTouch);
	}
	
	/// <summary>
	/// Example: GetArray(3, 8.0f) returns {8, 8, 8}; a length of zero gives an empty array.
	/// </summary>
	public float[] GetArray (int len, float initValue)
	{
		float[] arr				= new float[len];
		for (int i=0; i<arr.Length; i++)
		{
			arr[i]				= initValue;
		}
		
		return arr;
	}
	
	public int GetRoomId()
	{
		return roomId;
	}

	public EnemyData GetData()
	{
		return data;
	}

	/// <summary>
	/// Opens the panel only when input is unlocked, the raycast hit this icon's unique name and no
	/// window is open. The weapon is looked up by the enemy's weapon id.
	/// </summary>
	private void OnTouch(Vector2 position)
	{
		if (!Game.GetGameState().IsInputLocked() && SceneUtils.PinchCameraRaycastName(position) == name && !Game.GetWindowState().ExistWindow("KILL_ENEMY_PANEL") && !Game.GetWindowState().ExistWindows())
		{
			EnemyManager.CreateKillEnemyPanel(GetData(), (WeaponData)(Res.GetStoreResourceManager().GetDiffManager().GetData(GetData().GetWeaponId())), roomId);
		}
	}
	
	/// <summary>
	/// Runs until the component is destroyed. Two step objects are made once and reused in turn, as
	/// index 0, 1, 0, 1. Both start at alpha 0 so they stay hidden until first used. Each turn
	/// restores the saved colour, places the step 50 units below the icon and 0.1 forward, starts
	/// it from the loop's current to next position and waits.
	/// </summary>
	private IEnumerator CorSteps()
	{
		int						index = 0;

		GameObject[]				objs = new GameObject[2];
		objs[0]						= ObjectUtils.CreateGameObject(stepPrefabs[0], 0f, 0f, 100f);
		objs[1]						= ObjectUtils.CreateGameObject(stepPrefabs[1], 0f, 0f, 100f);
		stepObjs					= objs;
		
		int				ind = 0;
		while (ind < stepPrefabs.Length) {
			objs [ind].transform.parent = Singleton<PlanBackground>.GetSingleton (false).transform;
			objs [ind].layer = LayerMask.NameToLayer("Pinch");
			ind++;
		}

		Color[] 	startColor = new Color[2];

		startColor[0]				= objs[0].renderer.material.GetColor("_Color");
		startColor[1]				= objs[1].renderer.material.GetColor("_Color");
		objs [0].renderer.material.SetColor ("_Color", new Color (startColor[0].r, startColor[0].g, startColor[0].b, 0f));
	    objs [1].renderer.material.SetColor ("_Color", new Color (startColor[1].r, startColor[1].g, startColor[1].b, 0f));


		while (true) {

			if (index==stepPrefabs.Length)
			{
				index = 0;
			}

			objs[index].renderer.material.SetColor("_Color", startColor[index]);

			objs[index].transform.localPosition		= transform.localPosition + Vector3.down*50.0f + Vector3.forward*0.1f;

			// Rooms 8, 1, 2, 5 and 3 each set their own StartStep argument and wait; other rooms
			// use 2.0 and one second. Example: room 3 passes 6.0 and waits 2.5 seconds between
			// steps.
			if (roomId == 8)
			{
				objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4.0f);
				yield return new WaitForSeconds(1f);
			}
			else if (roomId == 1)
			{
				objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4.0f);
				yield return new WaitForSeconds(2f);
			}
			else if (roomId == 2)
			{
				objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4.0f);
				yield return new WaitForSeconds(1f);
			}
			else if (roomId == 5)
			{
				objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2.0f);
				yield return new WaitForSeconds(1f);
			}
			else if (roomId == 3)
			{
				objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 6.0f);
				yield return new WaitForSeconds(2.5f);
			}
			else
			{
				objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2.0f);
				yield return new WaitForSeconds(1f);
			}

			index++;

		}
	}
}

/// <summary>
/// Records may repeat, since AddEnemy never checks for an existing enemy and room pair.
/// </summary>
public class ActiveEnemyProcessor
{
	private List<ActiveEnemy>	enemies		= new List<ActiveEnemy>();
	private List<GameObject>	planIcons	= new List<GameObject>();
	
	public ActiveEnemyProcessor()
	{
		enemies							= new List<ActiveEnemy>();
		planIcons						= new List<GameObject>();
	}
	
	/// <summary>
	/// Nothing is saved here, so stored state is unchanged until the next Save.
	/// </summary>
	public void RemoveAllEnemies()
	{
		if (Singleton<ActiveEnemiesPanel>.GetSingleton (false))
			Singleton<ActiveEnemiesPanel>.GetSingleton (false).RemoveAllEnemies ();
		foreach (GameObject go in planIcons)
		{
			if (go)
			{
				GameObject.Destroy(go);
			}
		}
		
		enemies							= new List<ActiveEnemy>();
		planIcons						= new List<GameObject>();
	}
	
	private void DestroyPlanIcons()
	{
		foreach (GameObject go in planIcons)
		{
			if (go)
			{
				GameObject.Destroy(go);
			}
		}
		planIcons						= new List<GameObject>();
	}
	
	/// <summary>
	/// Replaces all state from saved data and gives each record a panel entry. In a root scene map
	/// icons are built for all records. In a hallway the current room's enemies are spawned with
	/// addToProcessor false, so no record is added twice.
	/// </summary>
	public void Load(EnemyManager.SaveInfo saveInfo)
	{
		if (Singleton<ActiveEnemiesPanel>.GetSingleton (false))
			Singleton<ActiveEnemiesPanel>.GetSingleton (false).RemoveAllEnemies();
		DestroyPlanIcons ();
		enemies							= new List<ActiveEnemy>();
		
		foreach (EnemyManager.SaveData se in saveInfo.enemies)
		{
			enemies.Add(new ActiveEnemy() { EnemyId = se.enemy, RoomId = se.room });
		}
		
		foreach (ActiveEnemy ae in enemies)
		{
			AddEnemyIcon(ae);
		}
		
		LocationType	loct		= Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId());
		int scenenid = SceneManager.GetSingleton(false).GetSceneId();
		
		if (loct == LocationType.root)
		{	
			CreateIcons();
		}
		else if (loct == LocationType.hallway) {
				List<string> enemyIds = GetEnemiesInLocation (scenenid);
				foreach (string id in enemyIds) {
					EnemyData ed = Res.GetNpcResourceManager ().GetEnemy (id);
					Singleton<EnemyManager>.GetSingleton (false).CreateEnemyObject (ed, scenenid, false);
				}
			}
	}
	
	/// <summary>
	/// An enemy counts when roomId is in the affected list for the enemy's room; the break adds it
	/// at most once. Example: an enemy in room 4 whose room affects {2, 5} is returned for 5 but
	/// not for 4.
	/// </summary>
	public List<ActiveEnemy> GetActiveEnemyWhichAffectedOnLocation(int roomId)
	{
		List<ActiveEnemy> enemies2 = new List<ActiveEnemy> ();
		foreach (ActiveEnemy ae in enemies)
		{
			List<int> locations = Res.GetNpcResourceManager().GetAffectedLocationsForRoom(ae.RoomId);
			foreach (int loc in locations)
			{
				if (loc == roomId)
				{
					enemies2.Add(ae);
					break;
				}
			}
		}
		
		return enemies2;
	}
	
	public List<ActiveEnemy> GetEnemies()
	{
		return enemies;
	}
	
	public bool ExistEnemy(int roomId)
	{
		foreach (ActiveEnemy ae in enemies)
		{
			if (ae.RoomId == roomId)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Drops every record in the room, whatever its id, then saves; icons, panel entries and scene
	/// objects stay.
	/// </summary>
	public void RemoveEnemy(int roomId)
	{
		List<ActiveEnemy> _enemies		= new List<ActiveEnemy>();
		
		foreach (ActiveEnemy ae in enemies)
		{
			if (ae.RoomId == roomId)
			{
				_enemies.Add(ae);
			}
		}
		
		foreach (ActiveEnemy ae in _enemies)
		{
			enemies.Remove(ae);
		}
		
		Singleton<EnemyManager>.GetSingleton(false).Save();
	}
	
	/// <summary>
	/// The record is added before Save so the saved snapshot includes it; a map icon is built only
	/// while the map is shown.
	/// </summary>
	public void AddEnemy(string enemyId, int roomId)
	{
		ActiveEnemy	enemy			= new ActiveEnemy() { EnemyId = enemyId, RoomId = roomId };
		enemies.Add(enemy);
		
		AddEnemyIcon(enemy);

		Singleton<EnemyManager>.GetSingleton (false).Save ();
		if (Singleton<XCODE>.GetSingleton (false))
						Singleton<XCODE>.GetSingleton (false).SendEnemyCreated (enemies.Count);

		if (SceneUtils.IsMap ())
			CreateIcon (enemy);
	}
	
	public List<string> GetEnemiesInLocation(int roomId)
	{
		List<string> enemyIds				= new List<string>();
		
		foreach (ActiveEnemy ae in enemies)
		{
			if (ae.RoomId == roomId)
			{
				enemyIds.Add(ae.EnemyId);
			}
		}
		
		return enemyIds;
	}

	public void AddEnemyIcon(ActiveEnemy ae)
	{
		if (Singleton<ActiveEnemiesPanel>.GetSingleton (false))
			Singleton<ActiveEnemiesPanel> .GetSingleton (false).AddEnemyIcon(ae);
	}

	/// <summary>
	/// Appends to planIcons without removing icons already there. The collider and InputHandler are
	/// added before Init, which registers with InputHandler.
	/// </summary>
	public void CreateIcons()
	{
		for (int i=0; i<enemies.Count; i++)
		{
			EnemyData data		= Res.GetNpcResourceManager().GetEnemy(enemies[i].EnemyId);
	        GameObject planEnemyIcon = (GameObject)GameObject.Instantiate(data.GetPlanIconPrefab());
	        planEnemyIcon.layer = LayerMask.NameToLayer("Pinch");
	        planEnemyIcon.AddComponent<BoxCollider>();
	        planEnemyIcon.AddComponent<InputHandler>();
	        planEnemyIcon.AddComponent<EnemyPlanIcon>().Init(data, enemies[i].RoomId);
	        planEnemyIcon.GetComponent<SpriteBase>().SetMaxSize(80.0f);
	        planIcons.Add(planEnemyIcon);
		}
	}

	public void CreateIcon(ActiveEnemy enemy)
	{
		EnemyData data		= Res.GetNpcResourceManager().GetEnemy(enemy.EnemyId);
        GameObject planEnemyIcon = (GameObject)GameObject.Instantiate(data.GetPlanIconPrefab());
        planEnemyIcon.layer = LayerMask.NameToLayer("Pinch");
        planEnemyIcon.AddComponent<BoxCollider>();
        planEnemyIcon.AddComponent<InputHandler>();
        planEnemyIcon.AddComponent<EnemyPlanIcon>().Init(data, enemy.RoomId);
        planEnemyIcon.GetComponent<SpriteBase>().SetMaxSize(80.0f);
        planIcons.Add(planEnemyIcon);
	}
	
	/// <summary>
	/// Copies the pairs first because KillEnemy removes records from the list being read. If two
	/// records share a pair, the second call matches nothing but still runs quest completion.
	/// </summary>
	public void KillEnemies()
	{
		List<EnemyRoom> enemyRooms = new List<EnemyRoom> ();
		foreach (ActiveEnemy enemy in enemies) {
			enemyRooms.Add(new EnemyRoom(){ Enemy = enemy.EnemyId, Room = enemy.RoomId});
		}

		foreach (EnemyRoom er in enemyRooms)
		{
			KillEnemy(er.Enemy, er.Room);
		}
	}

	/// <summary>
	/// Removes every record matching both id and room. On the map the matching icons go, in a
	/// hallway the matching EnemyGameObjects; in other scenes only the records. Each removed record
	/// sets the last killed enemy and adds one to kill-quest counters. Kill quests are checked even
	/// when nothing matched.
	/// </summary>
	public void KillEnemy(string id, int roomId)
	{
		List<ActiveEnemy>	_enemies		= new List<ActiveEnemy>();
		
		foreach (ActiveEnemy ae in enemies)
		{
			if (ae.EnemyId == id && ae.RoomId == roomId)
			{
				_enemies.Add(ae);
			}
		}

		if (Singleton<ActiveEnemiesPanel>.GetSingleton(false))
			Singleton<ActiveEnemiesPanel>.GetSingleton(false).RemoveEnemy(id, roomId);
		
		LocationType lct			= Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId());
		
		if (lct == LocationType.root)
		{
			// Matches are gathered first because planIcons cannot change during its own foreach.
			List<GameObject> _planEnemyIcons	= new List<GameObject>();
			
			foreach (GameObject planIcon in planIcons)
			{
				if (planIcon)
				{
					EnemyPlanIcon epi				= planIcon.GetComponent<EnemyPlanIcon>();
					if (epi && epi.GetRoomId() == roomId && epi.GetData().GetId() == id)
					{
						_planEnemyIcons.Add(planIcon);
					}
				}
			}
			
			foreach (GameObject go in _planEnemyIcons)
			{
				planIcons.Remove(go);
			}
			
			foreach (GameObject go in _planEnemyIcons)
			{
				GameObject.Destroy(go);
			}
		}
		else if (lct == LocationType.hallway)
		{
			EnemyGameObject[] egos = SceneUtils.FindObjectsOfType<EnemyGameObject>();
			foreach (EnemyGameObject ego in egos)
			{
				if (ego.GetData().GetId() == id && ego.GetRoomId() == roomId)
				{
					GameObject.Destroy(ego.gameObject);
				}
			}
		}
		
		foreach (ActiveEnemy ae in _enemies)
		{
			enemies.Remove(ae);
			Singleton<EnemyManager>.GetSingleton(false).SetLastKilledEnemy(ae.EnemyId);
			Game.GetQuestManager().IncreaseEnemyCounterOnRunningSideKillEnemyQuests(ae.EnemyId, 1);
		}
		
		foreach (ActiveEnemy ae in _enemies)
		{
			MessageSender.SendKilledEnemyMessage(ae.EnemyId);
		}
		
		Game.GetQuestManager().CompleteQuests(QuestType.side_kill_enemy);

		if (Singleton<XCODE>.GetSingleton (false))
						Singleton<XCODE>.GetSingleton (false).SendEnemyKilled (enemies.Count);
	}
}

public class ActiveEnemy
{
	public int RoomId { get; set; }
	public string EnemyId { get; set; }
}

/// <summary>
/// Snapshot pair used by KillEnemies.
/// </summary>
public class EnemyRoom
{
	public string Enemy { get; set; }
	public int Room { get; set; }
}
