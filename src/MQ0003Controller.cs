/*
 * Shows the two tutorial dialogs of manual quest MQ0003. The intro panel is skipped once the whole
 * manual is completed. Closing the final panel completes MQ0003, kills the current enemies, spawns
 * enemy E0001 in location 1 and starts MQ0004, in that order.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

public class MQ0003Controller
{
    public void ShowMQ0003Intro()
    {
        var manager = Game.GetManualManager();
        if (manager.IsManualCompleted())
        {
            return;
        }

        var texts = new List<string> { Localization.GetText("MQ0003_intro") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 1,
            Texts = texts,
        };

        LearningPanel.Create(data);
    }

    public void SuccessfullSearchInLocation9()
    {
        var texts = new List<string> { Localization.GetText("MQ0003_end") };
        // There is no manual-completed check here, so this panel opens whenever the search
        // succeeds.
        var data = new LearningPanel.Data
        {
            SpeecherId = 1,
            Texts = texts,
            CloseAction = t => { Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0003"); Singleton<EnemyManager>.GetSingleton().GetProcessor().KillEnemies(); Singleton<EnemyManager>.GetSingleton().GenerateEnemyE0001InLocation1(); Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0004"); },
        };

        LearningPanel.Create(data);
    }
}
