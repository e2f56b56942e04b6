/*
 * Shows the MQ0005 tutorial dialogs. The intro panel is skipped once the manual is completed.
 * Closing the end dialog after the showers are explored completes MQ0005 and then starts MQ0006.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

public class MQ0005Controller
{
    public void ShowMQ0005Intro()
    {
        var manager = Game.GetManualManager();
        if (manager.IsManualCompleted())
        {
            return;
        }

        var texts = new List<string> { Localization.GetText("MQ0005_intro") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 1,
            Texts = texts,
        };

        LearningPanel.Create(data);
    }

    public void ShowersSuccessfullyExplored()
    {
        var texts = new List<string> { Localization.GetText("MQ0005_end") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 1,
            Texts = texts,
            CloseAction = t => { Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0005"); Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0006"); }
        };

        LearningPanel.Create(data);
    }
}
