/*
 * Forces quests into a state by id without checking their conditions. RunQuestManually resets the
 * quest's state, marks it running, sends the started message, runs its start actions and saves.
 * CompleteQuestManually marks the quest completed, sends the completed message and saves. The
 * loops do not stop at the first match, so every quest with that id is handled and saved. ResetAll
 * calls Quest.Reset on every quest and does not save.
 */
namespace Veltafen.Quests {
    public class ManualQuestHelper {

        private QuestManager manager;

        public ManualQuestHelper(QuestManager manager) {
            this.manager = manager;
        }

        public void RunQuestManually(string id) {

            foreach (var item in manager.GetQuests()) {
                if (item.GetId() == id) {

                    item.GetState().Reset();

                    item.SetStatus(QuestStatus.running);
                    MessageSender.SendQuestStartedMessage(item);
                    item.GetStartActionsManager().ExecAll();
                    Game.Save();
                }
            }
        }

        public void CompleteQuestManually(string id) {

            foreach (var item in manager.GetQuests()) {
                if (item.GetId() == id) {
                    item.SetStatus(QuestStatus.completed);
                    MessageSender.SendQuestCompletedMessage(item);
                    Game.Save();
                }
            }
        }

        public void ResetAll() {
            foreach (var item in manager.GetQuests()) {
                item.Reset();
            }
        }
    }
}
