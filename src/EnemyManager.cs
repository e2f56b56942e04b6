/*
 * Keeps one enemy manager alive across scene loads and decides when enemies appear. On the map
 * scene it rolls random enemies for hallway locations. In a hallway scene it either rolls one
 * enemy for that room or rebuilds the objects of enemies already recorded there. All records live
 * in an ActiveEnemyProcessor, which this class wraps for kills, existence checks,
 * affected-location queries and saving through SaveManager under a fixed key.
 */
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Npc/Enemy Manager")]
public class EnemyManager : Singleton<EnemyManager>, ISaveableObject, ISaveable<EnemyManager.SaveInfo>
{
    public const string ROOM_TIME_ENEMY_ID = "E0001";
    public const string ROOM_EXP_ENEMY_ID = "E0002";
    public const string ROOM_SILVER_ENEMY_ID = "E0003";
    public const string ROOM_SHUFFLE_WORDS_ENEMY_ID = "E0004";

    /// <summary>
    /// Per-room closed paths read by GetPlanPath and drawn by OnDrawGizmos; the first entry with a
    /// matching roomId wins.
    /// </summary>
    public EnemyPlanMovingPath[] planMovingPaths;

    private string lastKilledEnemy = string.Empty;
    
    private ActiveEnemyProcessor processor = new ActiveEnemyProcessor();

    public class SaveInfo
    {
        public List<SaveData> enemies;
    }

    public class SaveData
    {
        public string enemy;
        public int room;
    }

    /// <summary>
    /// Static, so it outlives the duplicates that Awake destroys; nothing here resets it, so only
    /// the first EnemyManager created is ever kept.
    /// </summary>
    private static bool started = false;

    private void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Nothing happens until GameController reports the game initialized. A root-type scene gets
    /// random hallway rolls and then map icons for every record; a hallway-type scene goes through
    /// GenerateEnemy; other location types do nothing.
    /// </summary>
    private void OnLevelWasLoaded(int lvl)
    {
        if (!GameController.GetSingleton(false).GameInitialized)
        {
            return;
        }

        LocationType loct = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId());
        if (loct == LocationType.root)
        {
            GenerateEnemyOnMap();
            if (processor != null)
            {
                processor.CreateIcons();
            }
        }


        if (loct == LocationType.hallway)
        {
            GenerateEnemy();
        }
    }

    /// <summary>
    /// Returns an empty array rather than null when no path is set for the room, so callers animate
    /// over zero positions.
    /// </summary>
    public Vector3[] GetPlanPath(int roomId)
    {
        foreach (EnemyPlanMovingPath epmp in planMovingPaths)
        {
            if (epmp.roomId == roomId)
            {
                return epmp.positions;
            }
        }

        return new Vector3[0];
    }
    
    /// <summary>
    /// Runs only while quest generation is allowed, and skips any hallway that already holds an
    /// enemy or a patient. Candidates are that location's enemies whose minimum level is at most
    /// the player's level. One candidate is picked by the random number modulo the count, then kept
    /// with chance GetProb()/100. Example: GetProb() of 25 gives 0.25, so a roll of 0.3 leaves that
    /// hallway empty until the next map load.
    /// </summary>
    public void GenerateEnemyOnMap()
    {
        if (Game.GetManualManager().IsQuestsGenerationAllowed())
        {
            foreach (Location l in Res.GetLocationManager().GetLocationsOfType(LocationType.hallway))
            {
                if (!processor.ExistEnemy(l.GetId()) && !Singleton<PatientManager>.GetSingleton(false).ExistPatient(l.GetId()))
                {
                    List<EnemyData> enemies = Res.GetNpcResourceManager().GetEnemiesForLocation(l.GetId());
                    int					playerLevel = Game.GetPlayerStats().GetLevel();
                    enemies = enemies.Where(e => e.GetMinPlayerLevel() <= playerLevel).ToList();
                    if (enemies.Count > 0)
                    {
                        EnemyData enemyD = enemies[Utils.Random.Next() % enemies.Count];
                        float prob = enemyD.GetProb() / 100f;
                        Debug.Log("Enemy Manager : Generate Enemy On Map : " + prob);
                        if (UnityEngine.Random.value <= prob)
                        {
                            processor.AddEnemy(enemyD.GetId(), l.GetId());
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// In room 1 the object is spawned and registered at once; elsewhere only the record is added,
    /// and GenerateEnemy's rebuild branch can create the object later.
    /// </summary>
    public void GenerateEnemyE0001InLocation1()
    {
        if (SceneManager.GetSingleton(false).GetSceneId() == 1)
        {
            CreateEnemyObject(Res.GetNpcResourceManager().GetEnemy(ROOM_TIME_ENEMY_ID), 1, true);
        }
        else
        {
            processor.AddEnemy(ROOM_TIME_ENEMY_ID, 1);
        }
    }

    /// <summary>
    /// Runs only after the manual is completed. An empty hallway is filled only if a PatientManager
    /// exists and neither ExistPatient check is true. Level-filtered candidates are tried in list
    /// order, each with its own GetProb()/100 roll, and the first success spawns. Example: two 50%
    /// candidates give the first 0.5 and the second 0.25 overall. A room with records instead has
    /// their objects rebuilt without new records.
    /// </summary>
    public void GenerateEnemy()
    {
        if (Game.GetManualManager().IsManualCompleted())
        {
            int sceneId = SceneManager.GetSingleton(false).sceneId;
            LocationType loct = Res.GetLocationManager().GetLocationType(sceneId);
            if (loct == LocationType.hallway && !processor.ExistEnemy(sceneId))
            {
                if (PatientManager.GetSingleton(false) && !PatientManager.GetSingleton(false).ExistPatient(sceneId) && !PatientManager.GetSingleton(false).ExistPatient())
                {
                    List<EnemyData> enemies = Res.GetNpcResourceManager().GetEnemiesForLocation(sceneId);
                    int playerLevel = Game.GetPlayerStats().GetLevel();
                    enemies = enemies.Where(e => e.GetMinPlayerLevel() <= playerLevel).ToList();
                    if (enemies.Count > 0)
                    {
                        foreach (EnemyData ed in enemies)
                        {
                            if (UnityEngine.Random.value <= ed.GetProb() / 100f)
                            {
                                CreateEnemyObject(ed, sceneId, true);
                                break;
                            }
                            else
                            {
                                Debug.Log("enemy not success generad: " + ed.GetId());
                            }
                        }
                    }
                }
            }
            else if (processor.ExistEnemy(sceneId))
            {
                List<string> enemyIds = processor.GetEnemiesInLocation(sceneId);
                foreach (string id in enemyIds)
                {
                    CreateEnemyObject(Res.GetNpcResourceManager().GetEnemy(id), sceneId, false);
                }
            }
        }
    }

    /// <summary>
    /// The prefab and position depend on the room and the game mode. With no prefab nothing spawns
    /// and no record is added, even when addToProcessor is set. Pass false when the record already
    /// exists, since AddEnemy always appends.
    /// </summary>
    public void CreateEnemyObject(EnemyData data, int sceneId, bool addToProcessor)
    {
        GameObject obj = data.GetGamePrefab(sceneId, Game.GetGameState().GetGameMode());
        if (obj)
        {
            GameObject tobj = (GameObject)Instantiate(obj);
            tobj.layer = LayerMask.NameToLayer("Pinch");
            tobj.transform.localPosition = data.GetPosition(sceneId, Game.GetGameState().GetGameMode());
            tobj.AddComponent<BoxCollider>();
            tobj.AddComponent<InputHandler>();
            tobj.AddComponent<EnemyGameObject>().Init(data, sceneId);

            if (addToProcessor)
            {
                processor.AddEnemy(data.GetId(), sceneId);
            }
        }
    }

    public void KillEnemy(string id, int roomId)
    {
        processor.KillEnemy(id, roomId);
    }

    public bool ExistEnemy(int roomId)
    {
        return processor.ExistEnemy(roomId);
    }

    /// <summary>
    /// Goes through the normal kill path, so every enemy also updates quests and sends its kill
    /// message.
    /// </summary>
    public void Clear()
    {
        processor.KillEnemies();
    }

    /// <summary>
    /// Draws each path as a closed loop. Example: three points draw 0→1 and 1→2 in green and 2→0 in
    /// red. Paths with fewer than two points are skipped.
    /// </summary>
    void OnDrawGizmos()
    {
        if (planMovingPaths != null)
        {
            for (int i = 0; i < planMovingPaths.Length; i++)
            {
                EnemyPlanMovingPath epmp = planMovingPaths[i];
                if (epmp.positions.Length >= 2)
                {
                    for (int j = 0; j < epmp.positions.Length; j++)
                    {
                        if (j!=epmp.positions.Length - 1)
                        {
                            Gizmos.color = Color.green;
                            Gizmos.DrawLine(epmp.positions[j], epmp.positions[j + 1]);
                        }
                        else
                        {
                            Gizmos.color = Color.red;
                            Gizmos.DrawLine(epmp.positions[j], epmp.positions[0]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Static, so map icons can open the panel without a manager reference; the panel is placed at
    /// a fixed world position.
    /// </summary>
    public static void CreateKillEnemyPanel(EnemyData enemyData, WeaponData weaponData, int roomId)
    {
        GameObject panel = (GameObject)Instantiate(PrefabsHolder.GetKillEnemyPanelPrefab(), new Vector3(0f, 120f, -35f), Quaternion.identity);
        panel.GetComponent<KillEnemyPanel>().Init(new KillEnemyPanel.InitData{Enemy = enemyData, Weapon = weaponData, RoomId = roomId});
        panel.GetComponent<KillEnemyPanel>().Show(null);
    }

    /// <summary>
    /// Snapshots the records as enemy and room pairs, keeping their order and any duplicates.
    /// </summary>
    public SaveInfo GetSaveable()
    {
        List<SaveData> enemies = new List<SaveData>();
        foreach (ActiveEnemy enemy in processor.GetEnemies())
        {
            enemies.Add(new SaveData{enemy = enemy.EnemyId, room = enemy.RoomId});
        }

        return new SaveInfo { enemies = enemies };
    }

    public void Save()
    {
        SaveManager.Save<SaveInfo>(this);
    }

    /// <summary>
    /// A null result leaves the current state alone; otherwise processor.Load replaces every record
    /// and rebuilds the panel, icons and scene objects.
    /// </summary>
    public void Load()
    {
        SaveInfo si = SaveManager.Load<SaveInfo>(this);
        if (si != null)
        {
            processor.Load(si);
        }
    }

    public string GetSaveKey()
    {
        return "ENEMIES_KEY";
    }

    /// <summary>
    /// Counts only enemies whose room lists locationId among its affected locations, then matches
    /// the id; the two count methods below use the same filter and return how many match.
    /// </summary>
    public bool ExistEnemyWhichAffectOnLocation(string enemyId, int locationId)
    {
        List<ActiveEnemy> enemies = processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
        foreach (ActiveEnemy enemy in enemies)
        {
            if (enemy.EnemyId == enemyId)
            {
                return true;
            }
        }

        return false;
    }

    public int GetEnemyCountWhichAffectOnLocation(string enemyId, int locationId)
    {
        int count = 0;
        List<ActiveEnemy> enemies = processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
        foreach (ActiveEnemy enemy in enemies)
        {
            if (enemy.EnemyId == enemyId)
            {
                count++;
            }
        }

        return count;
    }

    public int GetEnemyWhichAffectOnLocationCount(string enemyId, int locationId)
    {
        int count = 0;
        List<ActiveEnemy> enemies = processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
        foreach (ActiveEnemy enemy in enemies)
        {
            if (enemy.EnemyId == enemyId)
            {
                count++;
            }
        }

        return count;
    }

    public List<ActiveEnemy> GetEnemiesWhichAffectOnLocation(int locationId)
    {
        return processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
    }

    public void SetLastKilledEnemy(string str)
    {
        lastKilledEnemy = str;
    }

    public string GetLastKilledEnemy()
    {
        return lastKilledEnemy;
    }

    /// <summary>
    /// Returns the live processor object, not a copy.
    /// </summary>
    public ActiveEnemyProcessor GetProcessor()
    {
        return processor;
    }
}
