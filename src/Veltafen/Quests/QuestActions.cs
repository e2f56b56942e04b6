/*
 * Defines the actions a quest can run and reads them from XML. QuestActionsReader walks the direct
 * children of a node. It turns each "action" element into an action chosen by its name attribute,
 * with its value attribute as the argument, and skips other elements and unknown names.
 * QuestActionsManager holds the resulting list and runs the actions in order with ExecAll. The
 * actions set the chapter or game mode on the game state, start quests through the quest manager,
 * or log a line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using Veltafen.DataResources;

namespace Veltafen.Quests {
    public class SetChapterAction : QuestAction {
        private int chapter;

        public SetChapterAction(int ch) {
            chapter = ch;
        }

        public override void Exec() {
            Game.GetGameState().SetChapter(chapter);
        }
    }

    public class SetGameModeAction : QuestAction {
        private GameMode mode;

        public SetGameModeAction(GameMode mode) {
            this.mode = mode;
        }


        public override void Exec() {
            Game.GetGameState().SetGameMode(mode);
        }
    }

    public class StartQuestAction : QuestAction {
        string questId;
        public StartQuestAction(string questId) {
            this.questId = questId;
        }

        public override void Exec() {

            // Goes through QuestManager.StartQuest, while the two "manually" actions below use
            // ManualQuestHelper, which resets the quest's state, runs its start actions and saves.
            Game.GetQuestManager().StartQuest(questId);
            Debug.Log("START QUEST ACTION: " + questId);
        }
    }

    public class DebugAction : QuestAction {
        private string questId;

        public DebugAction(string qId) {
            questId = qId;
        }

        public override void Exec() {
            Debug.Log("quest " + questId + " is completed");
        }
    }

    public class StartQuestManuallyAction : QuestAction {
        private string questId;

        public StartQuestManuallyAction(string questId) {
            this.questId = questId;
        }

        public override void Exec() {
            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually(questId);
        }
    }

    public class StartManualQuestManuallyAction : QuestAction {
        private string questId;

        public StartManualQuestManuallyAction(string questId) {
            this.questId = questId;
        }

        public override void Exec() {
            // Does nothing once the game state reports the story as already restarted.
            if (!Game.GetGameState().IsStoryAllreadyRestarted()) {
                Game.GetQuestManager().GetManualQuestHelper().RunQuestManually(questId);
            }
        }
    }

    public class QuestActionsReader {
        public List<QuestAction> Read(XmlNode parent) {
            List<QuestAction> actions = new List<QuestAction>();
            XmlNodeList childNodes = parent.ChildNodes;

            foreach (XmlNode item in childNodes) {
                if (item.Name == "action") {
                    // An action element without a name attribute makes this indexer return null
                    // and throws; a missing value attribute fails the same way in the cases below.
                    switch (item.Attributes["name"].Value) {
                        case "set_game_mode":
                            // Enum.Parse is case-sensitive and throws on an unknown mode name;
                            // int.Parse below throws unless the value is an integer, so value="3"
                            // gives chapter 3.
                            actions.Add(new SetGameModeAction((GameMode)Enum.Parse(typeof(GameMode), item.Attributes["value"].Value)));
                            break;
                        case "debug":
                            actions.Add(new DebugAction(item.Attributes["value"].Value));
                            break;
                        case "set_chapter":
                            actions.Add(new SetChapterAction(int.Parse(item.Attributes["value"].Value)));
                            break;
                        case "start_quest":
                            actions.Add(new StartQuestAction(item.Attributes["value"].Value));
                            break;
                        case "start_quest_manually":
                            actions.Add(new StartQuestManuallyAction(item.Attributes["value"].Value));
                            break;
                        case "start_manual_quest_manually":
                            actions.Add(new StartManualQuestManuallyAction(item.Attributes["value"].Value));
                            break;
                        default:
                            break;
                    }
                }
            }

            return actions;
        }
    }

    public class QuestActionsManager {

        /// <summary>
        /// Keeps the caller's list reference; the list order is the XML order.
        /// </summary>
        private List<QuestAction> actions;

        public QuestActionsManager(List<QuestAction> actions) {
            this.actions = actions;
        }

        public List<QuestAction> GetActions() {
            return this.actions;
        }

        /// <summary>
        /// Runs in list order; an action that starts another quest can run that quest's start
        /// actions before the rest of this list.
        /// </summary>
        public void ExecAll() {
            foreach (var item in actions) {
                item.Exec();
            }
        }
    }
}
