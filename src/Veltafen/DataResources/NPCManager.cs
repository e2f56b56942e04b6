using Veltafen.DataResources;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Veltafen.DataResources {
    /// <summary>
    /// Data resource representing field area<br/>
    /// Field consists of list of blocks
    /// </summary>
    public class FieldData {
        private List<BlockResourceData> blocks;

        public FieldData(List<BlockResourceData> blocks) {
            this.blocks = blocks;
        }

        public List<BlockResourceData> GetBlocks() {
            return blocks;
        }
    }


    /// <summary>
    /// Each block can be placed in field on its logical indexes (for example, [0,0])<br/>
    /// This data represents those logical indexes
    /// </summary>
    public class BlockIndexData {
        private int row;
        private int column;

        public BlockIndexData(int r, int c) {
            row = r;
            column = c;
        }

        public int GetRow() {
            return row;
        }

        public int GetColumn() {
            return column;
        }
    }

    /// <summary>
    /// Base NPC
    /// </summary>
    public abstract class BaseNpc {
        /// <summary>
        /// Returns NPC name
        /// </summary>
        public abstract string GetName();
        /// <summary>
        /// Returns gameobject prefab that will be used for this NPC
        /// </summary>
        public abstract GameObject GetGamePrefab();
        /// <summary>
        /// Returns unique id(name) of this NPC
        /// </summary>
        public abstract string GetId();
    }


    /// <summary>
    /// Class contains all npcs widely used in the game, and gives access functions
    /// that utilizes basic operations associated with all existing npc classes
    /// </summary>
    public class NpcDataManager {
        private List<EnemyData> enemies;
        private List<PatientData> patients;
        private List<ILocation> affectedLocations;

        public NpcDataManager(List<EnemyData> enemies, List<PatientData> patients, List<ILocation> affectedLocations) {
            this.enemies = enemies;
            this.patients = patients;
            this.affectedLocations = affectedLocations;
        }

        /// <summary>
        /// Returns list of affected locations specified for given source room
        /// </summary>
        public List<int> GetAffectedLocationsForRoom(int roomId) {
            // The first location with a matching id wins, so later duplicates are ignored. An
            // unknown room gets a new empty list.
            foreach (var location in affectedLocations) {
                if (location.GetId() == roomId) {
                    return location.GetLinkedLocations();
                }
            }
            return new List<int>();
        }

        /// <summary>
        /// Returns allowed enemies for given location
        /// </summary>
        public List<EnemyData> GetEnemiesForLocation(int locationId) {
            // Keeps the order of the enemy list. The result is empty when no enemy allows this
            // location.
            List<EnemyData> ret = new List<EnemyData>();
            foreach (EnemyData enemy in enemies) {
                if (enemy.GetEnemyLocations().Contains(locationId)) {
                    ret.Add(enemy);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns list of all patients
        /// </summary>
        public List<PatientData> GetPatients() {
            // Returns the stored list itself, so changes made by the caller change this manager's
            // data.
            return patients;
        }

        /// <summary>
        /// Returns list of all enemies
        /// </summary>
        public List<EnemyData> GetEnemies() {
            return enemies;
        }

        /// <summary>
        /// Returns particular enemy specified by enemy id
        /// </summary>
        public EnemyData GetEnemy(string enemyId) {
            // Compares ids with ordinal string equality and returns the first match. Returns null
            // when nothing matches, so callers must check.
            foreach (EnemyData enemy in enemies) {
                if (enemy.GetId() == enemyId) {
                    return enemy;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns list of patient ids
        /// </summary>
        public List<string> GetPatientsIds() {
            // Ids come out in the same order as the patient list.
            return patients.Select(p => p.GetId()).ToList();
        }

        /// <summary>
        /// Returns silver reward for patient
        /// </summary>
        public Reward GetPatientSilverReward(int lvl) {
            // For example, level 3 gives 50 + 30 = 80 silver.
            return new SilverReward(50 + lvl*10);
        }

        /// <summary>
        /// Returns gold reward for patient
        /// </summary>
        public Reward GetPatientGoldReward() {
            return new GoldReward(1);
        }

        /// <summary>
        /// Returns exp reward for patient
        /// </summary>
        public Reward GetPatientExpReward(int lvl) {
            // For example, level 3 gives 25 + 60 = 85 exp.
            return new ExpReward(25 + 20 * lvl);
        }

        /// <summary>
        /// Returns patient's silver reward probability
        /// </summary>
        public int GetPatientSilverRewardProb() {
            return 100;
        }

        /// <summary>
        /// Returns patient's gold reward probability
        /// </summary>
        public int GetPatientGoldRewardProb() {
            // Gold uses the same scale as the silver and exp odds, but is set 100 times lower.
            return 1;
        }

        /// <summary>
        /// Returns patient's exp reward probability
        /// </summary>
        public int GetPatientExpRewardProb() {
            return 100;
        }

        /// <summary>
        /// Returns specified patient data
        /// </summary>
        public PatientData GetPatientData(string id) {
            // Returns null when no patient has this id, and the first one when several do.
            return patients.Where(p => p.GetId() == id).FirstOrDefault<PatientData>();
        }

        /// <summary>
        /// For first 5 friends patient creation probability will be increased by 2.5 per friend
        /// For the rest - by 0.5 per friend
        /// </summary>
        public float GetPatientCreationProb(int playerFriendsCount) {
            // The friend bonus applies only once the player is initialized; otherwise the base
            // chance is returned unchanged.
            if (Game.StorageManager.PlayerInitialized()) {
                // Both branches meet at 5 friends, where the bonus is 2.5 * 5 = 12.5. A negative
                // count also lands here and lowers the chance.
                if (playerFriendsCount <= 5) {
                    return Res.GetGamePlayResourceManager().GetPatientCreationProb() + 2.5f * playerFriendsCount;
                }
                else {
                    // Past 5 friends each one adds 0.5 on top of the 12.5 earned by the first
                    // five. For example, 8 friends gives base + 12.5 + 1.5 = base + 14.
                    return Res.GetGamePlayResourceManager().GetPatientCreationProb() + 12.5f + 0.5f * (playerFriendsCount - 5);
                }
            }
            return Res.GetGamePlayResourceManager().GetPatientCreationProb();
        }
    }

    public class AffectedLocation : ILocation {
        private int id;
        private List<int> affectedLocations;

        public AffectedLocation(int id, List<int> affectedLocations) {
            this.id = id;
            this.affectedLocations = affectedLocations;
        }

        public int GetId() {
            return id;
        }

        public List<int> GetLinkedLocations() {
            return affectedLocations;
        }

        /// <summary>
        /// Produces two lines, and every id, including the last, is followed by ", ". An empty list
        /// prints only the label.
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine(string.Format("Source location: {0}", id));
            string ids = "Affected locations: ";
            foreach (int affectedId in affectedLocations) {
                ids += affectedId.ToString() + ", ";
            }
            sb.AppendLine(ids);
            return sb.ToString();
        }
    }
}
