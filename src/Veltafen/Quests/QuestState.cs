/*
 * Holds the changing progress of one quest: status, a general counter, the accepted flag, the
 * stage and per-id enemy and patient counters. Reset puts everything back to not_started with
 * zeros and new empty dictionaries. SetAccepted sends an accepted-state-changed message only when
 * the flag changes, while InitAccepted sets it silently for loading. The counter dictionaries are
 * turned into EnemyCount and PatientCount lists for saving and are replaced as a whole when
 * loading.
 */
using System;
using System.Collections.Generic;


namespace Veltafen.Quests {
    public class QuestState {
        private QuestStatus status;
        private int counter;
        private bool accepted;
        private int stage;

        /// <summary>
        /// Public and also returned directly by GetEnemyCounters, so callers see and change the
        /// live dictionary; patientCounters is reachable only through methods.
        /// </summary>
        public Dictionary<string, int> enemyCounters = new Dictionary<string, int>();
        private Dictionary<string, int> patientCounters = new Dictionary<string, int>();

        public QuestState(QuestStatus s) {
            this.status = s;
            this.counter = 0;
            this.accepted = false;
            stage = 0;
        }

        public void Reset() {
            this.status = QuestStatus.not_started;
            this.counter = 0;
            this.accepted = false;
            // New dictionaries are made instead of clearing, so a dictionary handed out earlier
            // keeps its old values.
            enemyCounters = new Dictionary<string, int>();
            patientCounters = new Dictionary<string, int>();
            stage = 0;
        }

        public void SetAccepted(bool st, Quest parent) {
            // Holds the previous accepted flag, used to detect a real change.
            bool oldStage = this.accepted;
            this.accepted = st;

            if (oldStage != st) {
                MessageSender.SendQuestAcceptedStateChanged(parent);
            }
        }

        public void InitAccepted(bool st) {
            this.accepted = st;
        }

        public bool IsAccepted() {
            return this.accepted;
        }

        public QuestStatus GetStatus() {
            return this.status;
        }

        public void SetStatus(QuestStatus s) {
            this.status = s;
        }

        public int GetCounter() {
            return this.counter;
        }

        public void IncreaseCounter() {
            this.counter += 1;
        }

        public void SetCounter(int c) {
            this.counter = c;
        }

        public void SetSelfStage(int s) {
            stage = s;
        }

        public int GetStage() {
            return stage;
        }

        public static QuestState GetDefaultState() {
            return new QuestState(QuestStatus.not_started);
        }

        /// <summary>
        /// A new id starts at count and a known id adds to it: adding ("x",2) then ("x",3) gives 5.
        /// The count is not checked, so a negative one lowers the total.
        /// </summary>
        public void IncreaseEnemyCounter(string enemyId, int count) {
            if (enemyCounters.ContainsKey(enemyId)) {
                enemyCounters[enemyId] += count;
            } else {
                enemyCounters.Add(enemyId, count);
            }
        }

        public void IncreasePatientCounter(string patientId, int count) {
            if (patientCounters.ContainsKey(patientId)) {
                patientCounters[patientId] += count;
            } else {
                patientCounters.Add(patientId, count);
            }
        }

        /// <summary>
        /// An unknown id reads as 0 and is not added to the dictionary.
        /// </summary>
        public int GetEnemyCounter(string enemyId) {
            if (enemyCounters.ContainsKey(enemyId)) {
                return enemyCounters[enemyId];
            }
            return 0;
        }

        public int GetPatientCounter(string patientId) {
            if (patientCounters.ContainsKey(patientId)) {
                return patientCounters[patientId];
            }

            return 0;
        }

        public Dictionary<string, int> GetEnemyCounters() {
            return enemyCounters;
        }

        public List<EnemyCount> GetSaveableEnemiesCounters() {
            List<EnemyCount> ret = new List<EnemyCount>();
            foreach (var item in enemyCounters) {
                ret.Add(new EnemyCount() { enemyId = item.Key, count = item.Value });
            }

            return ret;
        }

        public List<PatientCount> GetSaveablePatientCounters() {
            List<PatientCount> ret = new List<PatientCount>();
            foreach (var item in patientCounters) {
                ret.Add(new PatientCount() { patientId = item.Key, count = item.Value });
            }

            return ret;
        }

        /// <summary>
        /// Stores the given dictionary itself; later changes by the caller show up here.
        /// </summary>
        public void SetEnemyCounters(Dictionary<string, int> eCounters) {
            enemyCounters = eCounters;
        }

        public void SetPatientCounters(Dictionary<string, int> pCounters) {
            patientCounters = pCounters;
        }

        /// <summary>
        /// Sum of all patient counts: {a:2, b:3} gives 5, and an empty dictionary gives 0.
        /// </summary>
        public int GetTotalPatientCounter() {
            int t = 0;
            foreach (var item in patientCounters) {
                t += item.Value;
            }

            return t;
        }

        /// <summary>
        /// Logs one "id:count" line per patient.
        /// </summary>
        public void PrintPatientCounters() {
            string res = string.Empty;

            foreach (var item in patientCounters) {
                res += item.Key + ":" + item.Value + System.Environment.NewLine;
            }

            UnityEngine.Debug.Log(res);
        }
    }
}
