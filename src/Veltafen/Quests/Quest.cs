/*
 * Joins a quest's data, its changing QuestState and managers built from its condition, reward and
 * action lists. The constructor wraps each list in its own manager. State changes go through
 * QuestState; SetStage and Reset also send messages through MessageSender. GetSaveInfo flattens
 * the state, including both counter dictionaries, into a serializable SaveInfo. SetFromSaveInfo
 * rebuilds the state from it, keeping the first entry for a repeated id. GetStartQuestPanelData
 * gathers the name, text, icon and reward counts, logging an error and using a fallback for each
 * missing part.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.Quests {
    public class Quest : IQuestStartPanelData {
        private QuestData questData;
        private QuestState questState;
        private ConditionManager startConditionsManager;
        private ConditionManager completeConditionsManager;
        private RewardsManager rewardsManager;
        private QuestActionsManager actionsManager;
        private QuestActionsManager startActionsManager;

        #region Constructors

        public Quest(QuestData data,
            QuestState state,
            List<Condition> startConditions,
            List<Condition> completeConditions,
            List<Reward> rewards,
            List<QuestAction> actions,
            List<QuestAction> startActions
            ) {
            // Null data only logs an error; construction still goes on and stores it.
            if (data == null) {
                UnityEngine.Debug.LogError("data is null");
            }
            this.questData = data;
            this.questState = state;
            this.startConditionsManager = new ConditionManager(startConditions);
            this.completeConditionsManager = new ConditionManager(completeConditions);
            this.rewardsManager = new RewardsManager(rewards);
            this.actionsManager = new QuestActionsManager(actions);
            this.startActionsManager = new QuestActionsManager(startActions);
        }

        #endregion Constructors

        /// <summary>
        /// Sets the status only; unlike CompleteQuestManually, no message is sent and nothing is
        /// saved.
        /// </summary>
        public void MarkCompleted() {

            this.GetState().SetStatus(QuestStatus.completed);
        }

        public bool IsRunning() {
            return this.GetState().GetStatus() == QuestStatus.running;
        }

        public int GetStage() {
            return GetState().GetStage();
        }

        /// <summary>
        /// The stage is stored as given with no range check, then logged, then announced with a
        /// stage-changed message.
        /// </summary>
        public void SetStage(int s) {
            GetState().SetSelfStage(s);
            UnityEngine.Debug.Log(string.Format("{0} setted to {1}", this.GetId(), this.GetStage()));

            MessageSender.SendQuestStageChangedMessage(this);
        }

        public string GetId() {
            return questData.GetId();
        }

        public void Reset() {

            this.GetState().Reset();
            // QuestState.Reset has already cleared accepted, so this call finds no change and
            // sends no accepted-state message; only the reset message goes out.
            this.GetState().SetAccepted(false, this);
            MessageSender.SendQuestResettedMessage(this);
        }

        /// <summary>
        /// An accepted-state message is sent only when the value actually changes.
        /// </summary>
        public void SetAccepted(bool accepted) {
            GetState().SetAccepted(accepted, this);
        }

        #region Public methods

        public QuestData GetData() {
            return this.questData;
        }

        public QuestType GetQuestType() {
            return this.questData.GetQuestType();
        }

        public QuestState GetState() {
            return this.questState;
        }

        public void SetStatus(QuestStatus st) {
            this.questState.SetStatus(st);
        }

        public ConditionManager GetStartManager() {
            return this.startConditionsManager;
        }

        public ConditionManager GetCompleteManager() {
            return this.completeConditionsManager;
        }

        public RewardsManager GetRewardsManager() {
            return this.rewardsManager;
        }

        public QuestActionsManager GetActionsManager() {
            return this.actionsManager;
        }

        public QuestActionsManager GetStartActionsManager() {
            return this.startActionsManager;
        }

        /// <summary>
        /// True only for the story type; callers that also want charge_story_collection test it
        /// separately.
        /// </summary>
        public bool IsStory() {

            return GetData().GetQuestType() == QuestType.story;
        }

        /// <summary>
        /// Returns the count of the first search_counter_ge complete condition, or 0 when there is
        /// none. Example: conditions [other, search_counter_ge with count 5] give 5.
        /// </summary>
        public int GetMaxCounter() {
            foreach (var item in completeConditionsManager.GetConditions()) {
                if (item.GetConditionType() == ConditionType.search_counter_ge) {
                    return ((SearchCounterGECondition)item).GetCount();
                }
            }

            return 0;
        }

        #endregion Public methods

        /// <summary>
        /// The counter lists are built fresh from the dictionaries on each call.
        /// </summary>
        public SaveInfo GetSaveInfo() {
            return new SaveInfo() {
                id = this.GetData().GetId(),
                status = this.GetState().GetStatus(),
                counter = this.GetState().GetCounter(),
                enemyCounters = this.GetState().GetSaveableEnemiesCounters(),
                patientCounters = this.GetState().GetSaveablePatientCounters(),
                accepted = this.GetState().IsAccepted(),
                stage = GetState().GetStage()
            };
        }

        public void SetFromSaveInfo(SaveInfo si) {
            // A null SaveInfo leaves the state unchanged. InitAccepted is used so that loading
            // sends no accepted-state message.
            if (si != null) {
                GetState().SetStatus(si.status);
                GetState().SetCounter(si.counter);
                GetState().InitAccepted(si.accepted);
                GetState().SetSelfStage(si.stage);

                if (si.enemyCounters != null) {
                    Dictionary<string, int> eCounters = new Dictionary<string, int>();
                    foreach (var item in si.enemyCounters) {
                        // For a repeated id the first entry wins: [("a",2),("a",5)] loads as a=2.
                        if (!eCounters.ContainsKey(item.enemyId)) {
                            eCounters.Add(item.enemyId, item.count);
                        }
                    }
                    GetState().SetEnemyCounters(eCounters);
                } else {
                    // A save without enemy counters clears them instead of keeping the current
                    // ones; patient counters below work the same way.
                    GetState().SetEnemyCounters(new Dictionary<string, int>());
                }


                if (si.patientCounters != null) {
                    //fill patient counters
                    Dictionary<string, int> pCounters = new Dictionary<string, int>();
                    foreach (var item in si.patientCounters) {
                        if (!pCounters.ContainsKey(item.patientId)) {
                            pCounters.Add(item.patientId, item.count);
                        }
                    }

                    GetState().SetPatientCounters(pCounters);
                } else {
                    GetState().SetPatientCounters(new Dictionary<string, int>());
                }
            }
        }

        public StartQuestPanel.Data GetStartQuestPanelData() {
            IJournalEntry journalEntry = this.questData.GetJournalEntry();

            // Falls back to the transparent texture when the journal entry or its texture is
            // missing.
            UnityEngine.Texture2D tex = TexturesHolder.GetTransparentTexture();
            if (journalEntry == null) {
                UnityEngine.Debug.LogError("Journal entry for quest: " + this.questData.GetId() + " not founded");
            } else {
                if (journalEntry.GetTexture() == null) {
                    UnityEngine.Debug.LogError("Texture for journal entry " + journalEntry.GetId() + " is null ");
                } else {
                    tex = journalEntry.GetTexture();
                }
            }

            // A missing silver or exp reward is logged and shown as 0.
            int silverCount = 0;
            int expCount = 0;

            SilverReward sr = rewardsManager.GetRewards().GetRewardOfType<SilverReward>(RewardType.silver);
            if (sr == null) {
                UnityEngine.Debug.LogError("Silver reward for quest: " + this.questData.GetId() + " not exists");
            } else {
                silverCount = sr.GetCount();
            }

            ExpReward er = rewardsManager.GetRewards().GetRewardOfType<ExpReward>(RewardType.exp);
            if (er == null) {
                UnityEngine.Debug.LogError("Exp reward for quest: " + this.questData.GetId() + " not exist");
            } else {
                expCount = er.GetCount();
            }

            string questText = string.Empty;
            // charge_story_collection quests use the journal entry's text, or an empty string
            // without an entry; other types use the start topic.
            if (this.questData.GetQuestType() == QuestType.charge_story_collection) {
                if (journalEntry != null) {
                    questText = journalEntry.GetText();
                }
            } else {
                questText = this.questData.GetStartTopic();
            }
            StartQuestPanel.Data data = new StartQuestPanel.Data() {
                QuestId = this.questData.GetId(),
                QuestName = this.questData.GetName(),
                QuestText = questText,
                TargetIcon = tex,
                SilverRewardCount = silverCount,
                ExpRewardCount = expCount,
                QuestHint = this.questData.GetHint(),
                Quest = this
            };

            return data;
        }

        /// <summary>
        /// XmlType gives this nested class the element name QuestSaveInfo when serialized.
        /// </summary>
        [System.Xml.Serialization.XmlType("QuestSaveInfo")]
        public class SaveInfo {
            public string id;
            public QuestStatus status;
            public int counter;
            public List<EnemyCount> enemyCounters;
            public List<PatientCount> patientCounters;
            public bool accepted;
            public int stage;
        }

    }
}
