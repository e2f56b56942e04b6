/*
 * Holds the game's quests and moves each through not_started, running and completed, each step
 * driven by outside calls rather than by polling. Starting is gated by the manual manager's
 * generation flag and, for most quest types, by a cap on running quests that rises with player
 * level. Completion is checked per quest type: each matching running quest whose complete
 * conditions pass is marked completed, announced, counted and then has its actions run. The quest
 * list is shared by reference with the caller. Saving and loading go through SaveManager under the
 * key "QUESTS", matching saved entries to quests by id.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;
using System.Text;
using System;
using System.Linq;

namespace Veltafen.Quests
{
    /// <summary>
    /// Serves both as the save target and as the source of its save data, produced by GetSaveable.
    /// </summary>
    public class QuestManager : ISaveableObject, ISaveable<QuestManager.SaveInfo>
    {
        public class SaveInfo
        {
            /// <summary>
            /// One entry per quest, written in list order by GetSaveable and matched back by id in
            /// Load.
            /// </summary>
            public List<Quest.SaveInfo> infos;
        }
        
        /// <summary>
        /// The list passed to the constructor, not a copy, so the caller and GetQuests see every
        /// status change made here.
        /// </summary>
        List<Quest> quests;

        ManualQuestHelper manualQuestHelper;
        public QuestManager(List<Quest> quests)
        {
            this.quests = quests;
            // The helper receives this manager, so it can only be created once the quest list is
            // assigned.
            manualQuestHelper = new ManualQuestHelper(this);
        }

        public ManualQuestHelper GetManualQuestHelper()
        {
            return this.manualQuestHelper;
        }

        public List<Quest> GetQuests()
        {
            return this.quests;
        }

        /// <summary>
        /// Matches on the data id and the running status together; with duplicate ids it returns
        /// true if any of them is running.
        /// </summary>
        public bool IsRunning(string questId)
        {
            foreach(Quest q in quests)
            {
                if ((q.GetData().GetId() == questId) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts at most one quest per call on top of whatever RunStoryQuest starts, because each
        /// branch breaks after its first start. A charge_collection quest ignores the running cap;
        /// any other type needs the capped count below the level limit. Quests are tried in list
        /// order, so an earlier eligible quest always wins.
        /// </summary>
        public void RunNotStartedQuests()
        {
            if (Game.GetManualManager().IsQuestsGenerationAllowed())
            {
                Debug.Log("RunNotStartedQuests()");
                // Story quests are handled first and are not subject to the running cap checked
                // below.
                RunStoryQuest();

                foreach (Quest q in quests)
                { 
                    if (q.GetState().GetStatus() == QuestStatus.not_started)
                    {
                        if (q.GetQuestType() == QuestType.charge_collection)
                        {
                            if (q.GetStartManager().AllConditionsIsValid())
                            {
                                q.GetState().SetStatus(QuestStatus.running);
                                MessageSender.SendQuestStartedMessage(q);
                                q.GetStartActionsManager().ExecAll();

                                if (q.GetData().GetQuestType() == QuestType.tutorial)
                                {
                                    Debug.Log("conditions for tutorial quest: " + q.GetData().GetId() + "  valid");
                                }

                                Debug.Log(String.Format("QUEST STARTED: {0}  {1}  {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));

                                // Leaving the loop here keeps the call to one started quest; the
                                // next call picks up the next eligible one.
                                break;
                            }
                        }
                        else if (GetCurrentCountRunningQuests() < GetMaxCountOfRunningQuests())
                        {
                            if (q.GetStartManager().AllConditionsIsValid())
                            {
                                q.GetState().SetStatus(QuestStatus.running);
                                MessageSender.SendQuestStartedMessage(q);
                                q.GetStartActionsManager().ExecAll();

                                if (q.GetData().GetQuestType() == QuestType.tutorial)
                                {
                                    Debug.Log("conditions for tutorial quest: " + q.GetData().GetId() + "  valid");
                                }

                                Debug.Log(String.Format("QUEST STARTED: {0}  {1}  {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));

                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks story and charge_story_collection quests in list order. Each completed story quest
        /// met before the first start has its objective element added to the story collection
        /// again, and the first not-started quest whose start conditions pass is started, saved and
        /// ends the walk. A completed charge_story_collection quest matches neither branch and is
        /// skipped.
        /// </summary>
        public void RunStoryQuest()
        {
            if (Game.GetManualManager().IsQuestsGenerationAllowed())
            {
                Debug.Log("RunStoryQuests()");
                foreach (Quest q in quests)
                {
                    if ((q.GetData().GetQuestType() == QuestType.story) || (q.GetData().GetQuestType() == QuestType.charge_story_collection))
                    {
                        if ((q.GetData().GetQuestType() == QuestType.story) && (q.GetState().GetStatus() == QuestStatus.completed))
                        {
                            Debug.Log(q.GetId() + " comleted");
                            // This runs on every call for each completed story quest reached, not
                            // just once at completion.
                            Game.GetPlayerStoryCollectionManager().AddElement(q.GetData().GetObjective().GetData().GetElementId());
                            Debug.Log("After AddElement");
                        }
                        else if ((q.GetState().GetStatus() == QuestStatus.not_started) && q.GetStartManager().AllConditionsIsValid())
                        {
                            q.GetState().SetStatus(QuestStatus.running);
                            MessageSender.SendQuestStartedMessage(q);
                            q.GetStartActionsManager().ExecAll();
                            Debug.Log(q.GetId() + " started");
                            // The game is saved right after a story quest starts, and the break
                            // means at most one story quest starts per call.
                            Game.Save();
                            Debug.Log("after Game.Save");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list each call, so changing the result does not touch the managed quests.
        /// </summary>
        public List<Quest> GetRunningQuests()
        {
            List<Quest> ret = new List<Quest>();
            foreach(Quest q in quests)
            {
                if (q.GetState().GetStatus() == QuestStatus.running)
                {
                    ret.Add(q);
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets every quest with that id to running and runs its start actions, without checking
        /// its current status, its start conditions or the running cap, and without saving.
        /// </summary>
        public void ForceRunQuest(string questID)
        {
            if (Game.GetManualManager().IsQuestsGenerationAllowed())
            {
                foreach (Quest q in quests)
                {
                    if (q.GetData().GetId() == questID)
                    {
                        q.GetState().SetStatus(QuestStatus.running);
                        MessageSender.SendQuestStartedMessage(q);
                        q.GetStartActionsManager().ExecAll();
                    }
                }
            } 
        }

        /// <summary>
        /// The cap is checked once before the loop, so every quest with a matching id and valid
        /// start conditions is started even if that passes the cap. The game is saved whenever the
        /// generation flag and cap allow entry, even if nothing started.
        /// </summary>
        public void StartQuest(string questId)
        {
            if ((Game.GetManualManager().IsQuestsGenerationAllowed()) && (GetCurrentCountRunningQuests() < GetMaxCountOfRunningQuests()))
            {
                foreach (Quest q in quests)
                {
                    if (q.GetData().GetId() == questId)
                    {
                        if (q.GetStartManager().AllConditionsIsValid())
                        {
                            q.GetState().SetStatus(QuestStatus.running);
                            MessageSender.SendQuestStartedMessage(q);
                            q.GetStartActionsManager().ExecAll();
                        }
                    }
                }
                Game.Save();
            }
        }

        /// <summary>
        /// Maps player level to the running-quest cap: levels 1 to 5 give 2, 6 to 10 give 3, 11 to
        /// 15 give 4, and any other level, including 16 and up or anything below 1, gives 5. For
        /// example, level 7 fails the first test and passes the second, returning 3.
        /// </summary>
        int GetMaxCountOfRunningQuests()
        {
            int plevel = Game.GetPlayerStats().GetLevel();

            if ((plevel >= 1) && (plevel < 6))
            {
                return 2;
            }
            else if ((plevel >= 6) && (plevel < 11))
            {
                return 3;
            }
            else if ((plevel >= 11) && (plevel < 16))
            {
                return 4;
            }

            return 5;
        }

        /// <summary>
        /// Counts only running quests that take part in the cap; manual, story,
        /// charge_story_collection and charge_collection quests are left out, so they never block
        /// other quests from starting.
        /// </summary>
        int GetCurrentCountRunningQuests()
        {
            int ret = 0;
            for (int i = 0; i < quests.Count; i++)
            {
                if ((quests[i].IsRunning())
                    &&
                    (
                    (quests[i].GetQuestType() != QuestType.manual)
                     && (quests[i].GetQuestType() != QuestType.story)
                     && (quests[i].GetQuestType() != QuestType.charge_story_collection)
                     && (quests[i].GetQuestType() != QuestType.charge_collection)
                    )
                   )
                {
                    ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// Filters by the data's quest type and returns a new list.
        /// </summary>
        List<Quest> GetChargeStoryCollectionQuests()
        {
            List<Quest> ret = new List<Quest>();

            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.charge_story_collection)
                {
                    ret.Add(q);
                }
            }

            return ret;
        }

        /// <summary>
        /// Completes every running story quest whose complete conditions pass, adding its objective
        /// element to the story collection. No quest actions are run here, and the game is saved
        /// even when nothing completed.
        /// </summary>
        void CompleteStoryQuests()
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.story)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);

                    Game.GetPlayerStoryCollectionManager().AddElement(q.GetData().GetObjective().GetData().GetElementId());

                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            Game.Save();
        }

        /// <summary>
        /// Completes story and charge_story_collection quests that are running or not yet started,
        /// skipping their conditions. Unlike the regular completion path it sends no completed
        /// message and runs no actions, but it does add each objective element and saves once at
        /// the end.
        /// </summary>
        public void ForceCompleteOfAllStoryQuests()
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.story) || (q.GetData().GetQuestType() == QuestType.charge_story_collection))
                {
                    if ((q.GetState().GetStatus() == QuestStatus.running)
                        || (q.GetState().GetStatus() == QuestStatus.not_started))
                    {
                        q.GetState().SetStatus(QuestStatus.completed);

                        Game.GetPlayerStoryCollectionManager().AddElement(q.GetData().GetObjective().GetData().GetElementId());

                        Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                    }
                }
            }
            Game.Save();
        }

        /// <summary>
        /// Runs in two passes: statuses change first, then actions run once the scan has finished.
        /// Each quest's actions therefore see every quest of this pass already completed. No
        /// side-quest counter is raised for this type.
        /// </summary>
        void CompleteChargeStoryCollectionQuests()
        {
            List<Quest> toExecClearCollection = new List<Quest>();
            foreach (Quest q in GetChargeStoryCollectionQuests())
            {
                if ((q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    toExecClearCollection.Add(q);

                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in toExecClearCollection)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Same two-pass shape as the other completion methods: mark completed, message and
        /// collect, then run the collected quests' actions after the scan. Each completed quest
        /// adds 1 to the AC_COMPLETE_N_SIDE_QUESTS counter.
        /// </summary>
        void CompleteKillEnemyQuests()
        {
            List<Quest> localToExecClearCollectionsQuests = new List<Quest>();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.side_kill_enemy)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    localToExecClearCollectionsQuests.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in localToExecClearCollectionsQuests)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Completes running side_explore_room quests whose complete conditions pass, adding 1 to
        /// the side-quest counter per quest and running their actions only after the scan.
        /// </summary>
        void CompleteExploreRoomQuests()
        {
            List<Quest> local = new List<Quest>();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.side_explore_room)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    local.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in local)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Completes running side_find_collection_element quests by their complete conditions; the
        /// dropped-element path below completes the same type by a different check.
        /// </summary>
        void CompleteFindCollectionElementQuests()
        {
            List<Quest> local = new List<Quest>();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.side_find_collection_element)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    local.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in local)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Completes running help_patient quests whose conditions pass; the patient counters raised
        /// by IncreasePatientCounterOnRunningHelpPatientQuests feed those conditions' quest state.
        /// </summary>
        void CompleteHelpPatientQuests()
        {
            List<Quest> local = new List<Quest>();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.help_patient)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    local.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in local)
            {
                q.GetActionsManager().ExecAll();
            }
        }
        /// <summary>
        /// Completes running find_object quests, adding 1 to the side-quest counter and running
        /// their actions after the scan.
        /// </summary>
        void CompleteFindObjectQuests()
        {
            List<Quest> local = new List<Quest>();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.find_object)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    local.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in local)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Tutorial quests are checked against the given action name and not through
        /// CompleteQuests, whose switch has no tutorial case. Each completed one raises the
        /// side-quest counter.
        /// </summary>
        public void CompleteTutorialQuests(string actionName)
        { 
            List<Quest> local = new List<Quest>();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.tutorial)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValidWithActionName(actionName)))
                {
                    Debug.Log("All conditions valid for quest " + q.GetData().GetId() + " for action name: " + actionName);
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    local.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in local)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Completes running charge_collection quests, which also raise the side-quest counter even
        /// though they are left out of the running cap.
        /// </summary>
        public void CompleteChargeCollectionsQuests()
        { 
            List<Quest> local = new List<Quest>();
            foreach (Quest q in quests)
            {
                 if ((q.GetData().GetQuestType() == QuestType.charge_collection)
                    && (q.GetState().GetStatus() == QuestStatus.running)
                    && (q.GetCompleteManager().AllConditionsIsValid()))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                    local.Add(q);

                    Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                    Debug.Log(String.Format("QUEST COMPLETED: {0} {1} {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
                }
            }

            foreach (Quest q in local)
            {
                q.GetActionsManager().ExecAll();
            }
        }

        /// <summary>
        /// Puts every quest back to not_started with a zero counter, empty enemy and patient
        /// counters and not accepted. Each quest gets its own new dictionaries. Nothing is saved
        /// here.
        /// </summary>
        public void Clear()
        {
            foreach (Quest q in quests)
            {
                q.GetState().SetStatus(QuestStatus.not_started);
                q.GetState().SetCounter(0);
                q.GetState().SetEnemyCounters(new Dictionary<string, int>());
                q.GetState().SetPatientCounters(new Dictionary<string, int>());

                q.SetAccepted(false);
            }
        }
         
        /// <summary>
        /// Routes to the completion method for one quest type; tutorial, manual and any other
        /// unlisted type fall through with no effect.
        /// </summary>
        public void CompleteQuests(QuestType qType)
        {
            switch (qType)
            {
                case QuestType.story:
                    {
                        CompleteStoryQuests();
                        break;
                    }
                case QuestType.side_kill_enemy:
                    {
                        CompleteKillEnemyQuests();
                        break;
                    }
                case QuestType.charge_story_collection:
                    {
                        CompleteChargeStoryCollectionQuests();
                        break;
                    }
                case QuestType.side_explore_room:
                    {
                        CompleteExploreRoomQuests();
                        break;
                    }
                case QuestType.side_find_collection_element:
                    {
                        CompleteFindCollectionElementQuests();
                        break;
                    }
                case QuestType.help_patient:
                    {
                        CompleteHelpPatientQuests();
                        break;
                    }
                case QuestType.find_object:
                    {
                        CompleteFindObjectQuests();
                        break;
                    }
                case QuestType.charge_collection:
                    {
                        CompleteChargeCollectionsQuests();
                        break;
                    }
            }
        }

        /// <summary>
        /// Collects journal ids for story quests that are running or completed, looks up each entry
        /// and sorts by page. OrderBy is stable, so entries with equal pages keep the quest-list
        /// order.
        /// </summary>
        public List<JournalEntryData> GetStoryJournal()
        {
            List<string> journalEntriesIds = new List<string>();

            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.story)
                {
                    if ((q.GetState().GetStatus() == QuestStatus.completed) || (q.GetState().GetStatus() == QuestStatus.running))
                    {
                        journalEntriesIds.Add(q.GetData().GetJournalEntry().GetId());
                    }
                }
            }

            List<JournalEntryData> journal = new List<JournalEntryData>();
            foreach (string jId in journalEntriesIds)
            {
                journal.Add(Res.GetQuestInfoResourceManager().GetJournalEntry(jId));
            }

            // Every looked-up entry is dereferenced for its page, so an id with no journal entry
            // stops the sort.
            journal = journal.OrderBy(je => je.GetPage()).ToList();

            return journal; 
        }

        /// <summary>
        /// The result depends on IsSideQuest, so tutorial, manual and both charge types are
        /// included along with the side_ types.
        /// </summary>
        public List<Quest> GetRunningSideQuests()
        {
            List<Quest> ret = new List<Quest>();
            foreach (Quest q in quests)
            {
                if (IsSideQuest(q))
                {
                    if (q.GetState().GetStatus() == QuestStatus.running)
                    {
                        ret.Add(q);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Nine types count as side quests here. The last two are read from the quest's own
        /// GetQuestType rather than from its data.
        /// </summary>
        public bool IsSideQuest(Quest q)
        {
            if ((q.GetData().GetQuestType() == QuestType.side_kill_enemy)
                || (q.GetData().GetQuestType() == QuestType.help_patient)
                || (q.GetData().GetQuestType() == QuestType.side_explore_room)
                || (q.GetData().GetQuestType() == QuestType.side_find_collection_element)
                || (q.GetData().GetQuestType() == QuestType.find_object)
                || (q.GetData().GetQuestType() == QuestType.tutorial)
                || (q.GetData().GetQuestType() == QuestType.charge_collection)
                || (q.GetQuestType() == QuestType.manual)
                || (q.GetQuestType() == QuestType.charge_story_collection))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first quest whose journal entry id matches, or null; every quest's journal
        /// entry is dereferenced until a match is found.
        /// </summary>
        public Quest GetQuestForJournalRecord(string jId)
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetJournalEntry().GetId() == jId)
                {
                    return q;
                }

            }
            return null;
        }

        /// <summary>
        /// Linear search returning the first quest with the id, or null; Load relies on the null to
        /// skip unknown saved ids.
        /// </summary>
        public Quest GetQuest(string id)
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetId() == id)
                {
                    return q;
                }
            }

            return null;
        }

        /// <summary>
        /// True if any quest with that id is completed, so a duplicate id that is still running
        /// does not hide a completed one.
        /// </summary>
        public bool IsCompleted(string id)
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetId() == id) && (q.GetState().GetStatus() == QuestStatus.completed))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Raises the state counter by one on each running story quest;
        /// SetSearchCounterOnStoryQuestToMAX_1 writes the same counter.
        /// </summary>
        public void IncreaseCounterOnRunningStoryQuests()
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.story) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    q.GetState().IncreaseCounter();
                }
            }
        }

        /// <summary>
        /// Adds count for enemyId to every running side_kill_enemy quest, not only the quests that
        /// target that enemy.
        /// </summary>
        public void IncreaseEnemyCounterOnRunningSideKillEnemyQuests(string enemyId, int count)
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.side_kill_enemy) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    q.GetState().IncreaseEnemyCounter(enemyId, count);
                }
            }
        }
        /// <summary>
        /// Adds count for patientId to every running help_patient quest.
        /// </summary>
        public void IncreasePatientCounterOnRunningHelpPatientQuests(string patientId, int count)
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.help_patient) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    q.GetState().IncreasePatientCounter(patientId, count);
                }
            }
        }


        
        /// <summary>
        /// Resets both story and charge_story_collection quests, which is why ResetQuests routes
        /// both types here.
        /// </summary>
        public void ResetStoryQuests()
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.charge_story_collection) 
                    || (q.GetData().GetQuestType() == QuestType.story))
                {
                    q.Reset();
                }
            }
        }

        public void ResetFindCollectionElementQuests()
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.side_find_collection_element)
                {
                    q.Reset();
                }
            }
        }

        public void ResetExploreRoomsQuests()
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.side_explore_room)
                {
                    q.Reset();
                }
            }
        }

        public void ResetTutorialQuests()
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.tutorial)
                {
                    q.Reset();
                }
            }
        }

        public void ResetChargeCollectionsQuests()
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.charge_collection)
                {
                    q.Reset();
                }
            }
        }

        /// <summary>
        /// Because ResetQuests sends both story and charge_story_collection to ResetStoryQuests,
        /// that method runs twice. Types without a case in ResetQuests, such as side_kill_enemy,
        /// help_patient, find_object and manual, are left unchanged.
        /// </summary>
        public void ResetAllQuests()
        {
            ResetAllNonStoryQuests();
            ResetQuests(QuestType.story);
            ResetQuests(QuestType.charge_story_collection);
        }
        /// <summary>
        /// Resets four types in turn; each call passes over the whole quest list once.
        /// </summary>
        public void ResetAllNonStoryQuests()
        {  
            ResetQuests(QuestType.side_find_collection_element);
            ResetQuests(QuestType.side_explore_room);
            ResetQuests(QuestType.tutorial);
            ResetQuests(QuestType.charge_collection);
        }
        public void ResetQuests(QuestType qType)
        {
            switch (qType)
            {
                case QuestType.story:
                {
                    ResetStoryQuests();
                    break;
                }
                case QuestType.charge_story_collection:
                {
                    // Jumps to the story case, so asking for either type resets quests of both
                    // types.
                    goto case QuestType.story;
                }
                case QuestType.side_find_collection_element:
                {
                    ResetFindCollectionElementQuests();
                    break;
                }
                case QuestType.side_explore_room:
                {
                    ResetExploreRoomsQuests();
                    break;
                }
                case QuestType.tutorial:
                {
                    ResetTutorialQuests();
                    break;
                }
                case QuestType.charge_collection:
                {
                    ResetChargeCollectionsQuests();
                    break;
                }
            }
        }

        /// <summary>
        /// Logs the counter of each running story quest and changes nothing.
        /// </summary>
        public void TestPrintCountersForRunningStoryQuests()
        {
            quests
                .Where(q => (q.GetData().GetQuestType() == QuestType.story) && (q.GetState().GetStatus() == QuestStatus.running))
                .ToList()
                .ForEach(q => { Debug.Log(String.Format("Counter for quest {0} is {1}", q.GetData().GetId(), q.GetState().GetCounter())); });
        }

        /// <summary>
        /// Marks running story quests completed and sends the message, but unlike
        /// CompleteStoryQuests it adds no collection element, runs no actions and does not save.
        /// </summary>
        public void ForceCompleteRunningStoryQuest()
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.story) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    q.GetState().SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(q);
                }
            }
        }

        /// <summary>
        /// For each running story quest, sets its counter to one below the target of each
        /// search_counter_ge condition, so a target of 10 leaves the counter at 9. With several
        /// such conditions the last one wins. Report lines are appended with no separator.
        /// </summary>
        public string SetSearchCounterOnStoryQuestToMAX_1()
        {
            StringBuilder ret = new StringBuilder();
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.story) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    foreach (Condition c in q.GetCompleteManager().GetConditions())
                    {
                        if (c.GetConditionType() == ConditionType.search_counter_ge)
                        {
                            SearchCounterGECondition c1 = (SearchCounterGECondition)c;
                            q.GetState().SetCounter(c1.GetCount() - 1);
                            ret.AppendFormat("For quest: {0} search counter setted to: {1}", q.GetData().GetId(), c1.GetCount() - 1);
                        }
                    }
                }
            }

            return ret.ToString();
        }

        /// <summary>
        /// Builds one save entry per quest in list order, so duplicate ids produce duplicate
        /// entries.
        /// </summary>
        public SaveInfo GetSaveable()
        {
            List<Quest.SaveInfo> questsInfo = new List<Quest.SaveInfo>();
            foreach (Quest q in quests)
            {
                questsInfo.Add(q.GetSaveInfo());
            }
            SaveInfo saveInfo = new SaveInfo
            {
                infos = questsInfo
            };

            return saveInfo;
        }

        public void Save()
        {
            SaveManager.Save(this);
        }

        public void Load()
        {
            // A null result leaves every quest as it is. Saved ids with no matching quest are
            // skipped, and quests absent from the save keep their current state.
            SaveInfo loadedInfo = SaveManager.Load<SaveInfo>(this);
            
            if (loadedInfo != null)
            {
                foreach (Quest.SaveInfo questInfo in loadedInfo.infos)
                {
                    Quest q = GetQuest(questInfo.id);
                    if (q != null)
                    {
                        q.SetFromSaveInfo(questInfo);
                    }
                }
            }
        }

        public string GetSaveKey()
        {
            return "QUESTS";
        }

        /// <summary>
        /// Completes running side_find_collection_element quests whose objective is a collection
        /// element matching collectionElementId. A quest with a last_search_room_id condition also
        /// needs that room id to equal locationId. Unlike the batched completion methods, actions
        /// run at once for each quest inside the scan. Missing objective data or another objective
        /// type is logged as an error and skipped.
        /// </summary>
        public void VerifyFindCollectionElementQuestsAfterDroppedElementsOnRoom(int locationId, string collectionElementId)
        {
            foreach (Quest q in quests)
            {
                if ((q.GetData().GetQuestType() == QuestType.side_find_collection_element) && (q.GetState().GetStatus() == QuestStatus.running))
                {
                    Objective o = q.GetData().GetObjective();
                    if (o != null)
                    {
                        if (o.GetData() != null)
                        {
                            ObjectiveType objType = o.GetData().GetObjectiveType();

                            if (objType == ObjectiveType.collection_element)
                            {
                                string elId = o.GetData().GetElementId();

                                if (q.GetCompleteManager().HasConditionOfType(ConditionType.last_search_room_id))
                                {
                                    // The cast relies on the condition fetched for this type being
                                    // a LastSearchRoomIdCondition.
                                    LastSearchRoomIdCondition c = (LastSearchRoomIdCondition)q.GetCompleteManager().GetConditionOfType(ConditionType.last_search_room_id);

                                    if (c.GetRoomId() == locationId)
                                    {
                                        if (elId == collectionElementId)
                                        {
                                            q.GetState().SetStatus(QuestStatus.completed);
                                            MessageSender.SendQuestCompletedMessage(q);
                                            q.GetActionsManager().ExecAll();
                                            Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a room condition, any drop of the matching element
                                    // completes the quest, whatever the location.
                                    if (elId == collectionElementId)
                                    {
                                        q.GetState().SetStatus(QuestStatus.completed);
                                        MessageSender.SendQuestCompletedMessage(q);
                                        q.GetActionsManager().ExecAll();
                                        Game.GetGameCountersManager().IncreaseCounter("AC_COMPLETE_N_SIDE_QUESTS", 1);
                                    }
                                }
                            }
                            else
                            {
                                Debug.LogError("Objective type invalid for quest: " + q.GetData().GetId());
                            }
                        }
                        else
                        {
                            Debug.LogError("Objective data for quest: " + q.GetData().GetId() + " not founded");
                        }
                    }
                    else
                    {
                        Debug.LogError("Objective for quest" + q.GetData().GetId() + " not founded");
                    }
                }
            }
        }

        /// <summary>
        /// Sets every charge_collection quest to running and sends the started message, whatever
        /// its current status or start conditions, but runs no start actions.
        /// </summary>
        [TestMethod(Description = "force the set state of charge collection quests to running state")]
        public void ForceRunChargeCollectionQuests()
        {
            foreach (Quest q in quests)
            {
                if (q.GetData().GetQuestType() == QuestType.charge_collection)
                {
                    q.GetState().SetStatus(QuestStatus.running);
                    MessageSender.SendQuestStartedMessage(q);
                }
            }
        }
    }
}
