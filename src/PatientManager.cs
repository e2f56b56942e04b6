/*
 * Keeps the list of active patients, each a patient id paired with a room id, saves it under one
 * key and spawns matching touchable objects in hallway scenes. GeneratePatientOnMap and
 * GeneratePatientInRoom roll a chance to add a new patient. AddPatient and RemovePatient change
 * the list and save at once. Load rebuilds the list and spawns objects for the current hallway.
 * Spawned objects are tracked in patientsList and search-scene plan icons in planIcons, and the
 * component keeps itself alive across scene loads so this state persists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Veltafen.DataResources;


[AddComponentMenu("Game/Npc/Patient Manager")]
public class PatientManager : Singleton<PatientManager>, ISaveableObject, ISaveable<PatientManager.SaveInfo>
{
	/// <summary>
	/// Editor-set path for one room, returned by GetPlanPath and drawn as a closed loop in
	/// OnDrawGizmos.
	/// </summary>
	[Serializable]
	public class PatientPlanMovingPath
	{
		public int roomId;
		public Vector3[] positions;
	}

    /// <summary>
    /// Serialised form of the state, with one SaveData entry holding the id and room of each active
    /// patient.
    /// </summary>
    public class SaveInfo
    {
        public List<PatientManager.SaveData> patients;
    }

    public class SaveData
    {
        public string patient;
        public int room;
    }

	public PatientPlanMovingPath[] planMovingPaths;

	private List<GameObject> patientsList = new List<GameObject>();
	private List<GameObject> planIcons = new List<GameObject>();

	/// <summary>
	/// Returns the positions of the first path whose roomId matches, or an empty array when none
	/// does.
	/// </summary>
	public Vector3[] GetPlanPath(int roomId)
	{
		foreach(PatientPlanMovingPath path in planMovingPaths)
		{
			if (path.roomId == roomId)
			{
				return path.positions;
			}
		}

		return new Vector3[0];
	}

	/// <summary>
	/// Static, so it outlives any instance: the first manager to wake keeps itself across scene
	/// loads, and each later copy destroys itself.
	/// </summary>
	private static bool started = false;

	void Awake()
	{
		if(!started)
		{
			started = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// Patients are spawned on scene load only once the game is initialised, only in a hallway, and
	/// only after quest MQ0004 is completed.
	/// </summary>
	void OnLevelWasLoaded(int lvl)
	{
		if(!GameController.GetSingleton(false).GameInitialized)
		{
			return;
		}

		Veltafen.DataResources.LocationType locationType = 
			Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
		
		if (locationType == LocationType.hallway)
		{
			if (Game.GetQuestManager().IsCompleted("MQ0004"))
			{
				GeneratePatientInRoom();
			}
		}
	}

	public void GeneratePatientOnMap()
	{
		// Walks the hallways and adds at most one patient per call, returning on the first
		// success. Rooms where an enemy exists are skipped.
		if (Game.GetManualManager().IsQuestsGenerationAllowed())
		{
			foreach(Location loc in Res.GetLocationManager().GetLocationsOfType(LocationType.hallway))
			{
				if (!EnemyManager.GetSingleton().ExistEnemy(loc.GetId())
					&& !ExistPatient(loc.GetId()))
				{
                    // The configured chance is a percentage that depends on the friends count,
                    // scaled to 0..1. For example, 25 becomes 0.25, which Random.value (0 to 1
                    // inclusive) passes about a quarter of the time.
                    float prob = Game.GetNpcResourceMananger().GetPatientCreationProb(Game.GetFriendsManager().GetFriendsCount()) / 100.0f;
                    
					Debug.Log ("PatientCreationProb =" + prob);

                    if (UnityEngine.Random.value <= prob
                        && IsPrevSearchLocation())
					{
						List<string> patientsIds = Game.GetNpcResourceMananger().GetPatientsIds();

						// Example: with three ids and Next() returning 7, 7 % 3 picks index 1.
						int randIndex = Utils.Random.Next() % patientsIds.Count;
						string selectedPatientId = patientsIds[randIndex];
                        
						PatientData patientData = Game.GetNpcResourceMananger().GetPatientData(selectedPatientId);

                        GameMode gameMode = Game.GetGameState().GetGameMode();

                        // The prefab is looked up only to confirm the patient can appear in this
                        // location and mode. Only the save entry is added here, and no object is
                        // spawned.
                        GameObject tempPatient = patientData.GetGamePrefab(loc.GetId(), gameMode);

                        if(tempPatient)
                        {
                            AddPatient(patientData.GetId(), loc.GetId());
                            return;
                        }
					}
				}
			}
		}
	}

	/// <summary>
	/// Works on the current scene: when no enemy is in the room, a successful roll spawns a patient
	/// object and records it through addToSaveList.
	/// </summary>
	public void GeneratePatientInRoom()
	{
		int roomId = SceneManager.GetSingleton().GetSceneId();
		GameMode gameMode = Game.GetGameState().GetGameMode();
		
		Debug.Log("GeneratePatientInRoom()");

		if (!EnemyManager.GetSingleton().ExistEnemy(roomId))
		{
			if (!ExistPatient(roomId))
			{
                float prob = Game.GetNpcResourceMananger().GetPatientCreationProb(Game.GetFriendsManager().GetFriendsCount()) / 100.0f;

				Debug.Log("PatientCreationProb =" + prob);
				
				if (UnityEngine.Random.value <= prob
					&& IsPrevSearchLocation())
				{
					List<string> patientsIds = Game.GetNpcResourceMananger().GetPatientsIds();
					
					int randIndex = Utils.Random.Next() % patientsIds.Count;
					string selectedPatientId = patientsIds[randIndex];

					PatientData patientData = Game.GetNpcResourceMananger().GetPatientData(selectedPatientId);

					CreatePatientObject(patientData, roomId, gameMode, true);
				}
			}
			else
			{
				foreach(string patientId in GetPatientsInLocation(roomId))
				{
					CreatePatientObject(Res.GetNpcResourceManager().GetPatientData(patientId), roomId, gameMode, false);
				}
			}
		}
	}

	private List<ActivePatient> activePatients = new List<ActivePatient>();

	public class ActivePatient
	{
		public int RoomId {get; set;}
		public string PatientId {get; set;}
	}

    /// <summary>
    /// Copies the active list into SaveData entries for SaveManager.
    /// </summary>
    public SaveInfo GetSaveable()
    {
        var list = new List<SaveData>();

        foreach(var item in activePatients)
        {
            list.Add(new SaveData{patient = item.PatientId, room = item.RoomId});
        }

        return new SaveInfo{patients = list};
    }

    public void Save()
    {
        SaveManager.Save(this);
    }
    
    public void Load()
    {
        SaveInfo saveInfo = SaveManager.Load<SaveInfo>(this);
        if (saveInfo != null)
        {
            Load(saveInfo);
        }
    }

    public string GetSaveKey()
    {
        return "PATIENTS_KEY";
    }		
	
    /// <summary>
    /// Replaces the active list with the saved one, then spawns objects for patients in the current
    /// scene if it is a hallway. addToSaveList is false there, so the loaded entries are not added
    /// and saved a second time.
    /// </summary>
    private void Load(SaveInfo saveInfo)
    {
        activePatients = new List<ActivePatient>();

        foreach(var item in saveInfo.patients)
        {
            activePatients.Add(new ActivePatient{PatientId = item.patient, RoomId = item.room});
        }

		Veltafen.DataResources.LocationType locationType = 
			Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());

        int roomId = SceneManager.GetSingleton().GetSceneId();

        if (locationType == LocationType.hallway)
		{
			int hall = roomId;

			GameMode gameMode = Game.GetGameState().GetGameMode();

			List<string> patientsIds = GetPatientsInLocation(roomId);

			foreach(string patientId in patientsIds)
			{
				PatientData patientData = Res.GetNpcResourceManager().GetPatientData(patientId);
				
				CreatePatientObject(patientData, hall, gameMode, false);
			}
		}
	}

	/// <summary>
	/// Spawns the patient at its position for the room and mode, adding a collider for touch
	/// raycasts, an input handler and the PatientGameObject that opens its reward panel. With no
	/// prefab for that room and mode, nothing is created and no save entry is added.
	/// </summary>
	public void CreatePatientObject(PatientData patientData, int currentRoom, GameMode gameMode, bool addToSaveList)
	{
		GameObject prefab = patientData.GetGamePrefab(currentRoom, gameMode);

		if (prefab != null)
		{
			Debug.Log("Create Patient");
			GameObject temp = (GameObject)Instantiate(prefab,
				                                    patientData.GetPosition(currentRoom, gameMode),
				                                    Quaternion.identity);
			
			temp.AddComponent<BoxCollider>();
			temp.AddComponent<InputHandler>();
			temp.AddComponent<PatientGameObject>()
				.Init(patientData, currentRoom);
			
			patientsList.Add(temp);

			if (addToSaveList)
			{
				AddPatient(patientData.GetId(), currentRoom);
			}
			
			if (XCODE.GetSingleton(false))
			{
				XCODE.GetSingleton().SendPatientCreated (patientData.GetId());
			}
		}
	}

	private bool IsPrevSearchLocation()
	{
		// With the search-only setting on, patients may appear only when the previous room is a
		// search location, and an unknown previous room also fails. With the setting off, this
		// always returns true.
		if (Res.GetGamePlayResourceManager().GetPatientsOnlyAfterSearchCreation())
		{
			Location loc = Res.GetLocationManager().GetLocation(Game.GetGameState().GetPrevRoomId());
			
			if (loc != null)
			{
				if (loc.GetLocationType() == LocationType.search)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Removes and destroys each spawned object with this patient id, whatever its room. Destroyed
	/// entries are pruned first so GetComponent is not called on them. Matches are collected before
	/// removal because the list cannot change while it is enumerated.
	/// </summary>
	public void RemovePatient(string patientId)
	{
		var patientsToRemove = new List<GameObject>();
		patientsList.RemoveAll(p => !p);
		
		foreach(GameObject patient in patientsList)
		{
			if (patient.GetComponent<PatientGameObject>().GetData().GetId() == patientId)
			{
				patientsToRemove.Add(patient);
			}
		}
		
		foreach(GameObject obj in patientsToRemove)
		{
			patientsList.Remove(obj);
		}
		
		foreach(GameObject patient in patientsToRemove)
		{
			Destroy(patient);
		}
	}

	public bool ExistPatient()
	{
		// Unity's overloaded bool test drops destroyed objects, so the count covers only live
		// patients.
		patientsList.RemoveAll(p => !p);
		return !(patientsList.Count == 0);
	}

	public bool ExistPatient(int roomId)
	{
		return false;
	}

	public List<string> GetPatientsInLocation(int roomId)
	{
		var list = new List<string>();

		foreach(var acitvePatient in activePatients)
		{
			if (acitvePatient.RoomId == roomId)
			{
				list.Add(acitvePatient.PatientId);
			}
		}

		return list;
	}

	public void AddPatient(string patientId, int roomId)
	{
		var patient = new ActivePatient{ PatientId = patientId, RoomId = roomId };

		activePatients.Add(patient);
		Save();
	}

	/// <summary>
	/// Removes the saved entries that match both id and room, then the visible copies in the
	/// current scene: plan icons in a search scene or patient objects in a hallway. It saves
	/// afterwards.
	/// </summary>
	public void RemovePatient(string id, int roomId)
	{
		var removablePatient = new List<ActivePatient>();

        foreach(var item in activePatients)
        {
            if(item.PatientId == id
               && item.RoomId == roomId)
            {
                removablePatient.Add(item);
            }
        }

		if (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) == LocationType.search)
		{
			var removablePatientIcon = new List<GameObject>();

			foreach(GameObject obj in planIcons)
			{
				if (!obj)
				{
					continue;
				}

				PatientPlanIcon icon = obj.GetComponent<PatientPlanIcon>();
				if (icon && icon.GetRoomId() == roomId
				    && icon.GetData().GetId() == id)
				{
					removablePatientIcon.Add(obj);
				}
			}

			foreach(GameObject icon in removablePatientIcon)
			{
				planIcons.Remove(icon);
			}

			foreach(GameObject icon in removablePatientIcon)
			{
				Destroy(icon);
			}
		}

		if (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) == LocationType.hallway)
		{
			PatientGameObject[] list = SceneUtils.FindObjectsOfType<PatientGameObject>();
			foreach(PatientGameObject p in list)
			{
				if (p.GetData().GetId() == id && p.GetRoomId() == roomId)
				{
					Destroy(p.gameObject);
				}
			}
		}

        foreach(var item in removablePatient)
        {
            activePatients.Remove(item);
        }
	
		Save();
	}

	/// <summary>
	/// Creates one plan icon per active patient on the Pinch layer, with a collider and input
	/// handler for touches and a size cap of 80. Icons are tracked so RemovePatient can destroy
	/// them.
	/// </summary>
	public void CreateIcons()
	{
		for(int i = 0; i < activePatients.Count; ++i)
		{
			PatientData data = Res.GetNpcResourceManager().GetPatientData(activePatients[i].PatientId);
			
			Debug.Log(data.GetId());
			Debug.Log(activePatients[i].RoomId);
			
			GameObject temp = (GameObject)Instantiate(data.GetPlanIconPrefab());
			
			temp.layer = LayerMask.NameToLayer("Pinch");
			
			temp.AddComponent<BoxCollider>();
			temp.AddComponent<InputHandler>();
			temp.AddComponent<PatientPlanIcon>().Init(data, activePatients[i].RoomId);
			
			temp.GetComponent<SpriteBase>().SetMaxSize(80);
			planIcons.Add(temp);
		}
	}

	/// <summary>
	/// Editor drawing: each path with at least two points is drawn as a closed loop. Consecutive
	/// points are joined in blue and the closing segment back to the first point in yellow, so
	/// three points give 0-1 and 1-2 in blue and 2-0 in yellow.
	/// </summary>
	void OnDrawGizmos()
	{
		if (planMovingPaths != null)
		{
			for (int index = 0; index < planMovingPaths.Length; ++index)
			{
				PatientPlanMovingPath patient = planMovingPaths[index];
				
				if (patient.positions.Length >= 2)
				{
					for (int x = 0; x < patient.positions.Length; ++x)
					{
						if (x != patient.positions.Length - 1)
						{
							Gizmos.color = Color.blue;
							Gizmos.DrawLine(patient.positions[x], patient.positions[x + 1]);
						}
						else
						{
							Gizmos.color = Color.yellow;
							Gizmos.DrawLine(patient.positions[x], patient.positions[0]);
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Clears and saves the list. Spawned objects and icons are left as they are.
    /// </summary>
    public void DeleteAllActivePatients()
    {
        activePatients.Clear();
        Save();
    }
}
