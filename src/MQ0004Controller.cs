/*
 * Drives manual quest MQ0004 with speaker 2. Closing the intro dialog points an arrow at the enemy
 * plan icon. Killing enemy E0001 pays silver, and closing the end dialog completes the quest,
 * marks stage 2 of the manual done and starts quests not yet started. The arrow helpers pair each
 * create with a destroy through a fixed arrow id: 108 for the kill panel and 666 for the hallway.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

public class MQ0004Controller
{
    public void ShowMQ0004Intro()
    {
        var manager = Game.GetManualManager();
        if (manager.IsManualCompleted())
        {
            return;
        }

        var texts = new List<string> { Localization.GetText("MQ0004_intro") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 2,
            Texts = texts,
            CloseAction = t =>
                          {
                              var enemyPanel = SceneUtils.FindObjectOfType<EnemyPlanIcon>();
                              // This is Unity's object truth test, so the arrow is skipped when no
                              // EnemyPlanIcon exists or it was destroyed.
                              if (enemyPanel)
                              {
                                  enemyPanel.CreateArrow();
                              }
                          },
        };

        LearningPanel.Create(data);
    }

    public void EnemyE0001WasKilled()
    {
        var texts = new List<string> { Localization.GetText("MQ0004_end") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 2,
            Texts = texts,
            CloseAction = t => { Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0004"); Game.GetManualManager().SetStage2Completed(true); Game.GetQuestManager().RunNotStartedQuests(); },
        };
        // Silver is granted when the panel opens, not when it closes, so it is paid even before
        // the player dismisses the dialog.
        Game.GetPlayerStats().AddSilver(8000, false);
        
        LearningPanel.Create(data);
    }

    public void CreateArrowOnEnemyKillPanel()
    {
        var arrowPosition = new Vector3(320, 0, -40);
        // The arrow removes itself after its duration because NeedDestroy is set.
        // DestroyArrowOnEnemyKillPanel only matters if it is still showing.
        var arrowData = new ManualArrow.ManualArrowData
                        {
                            ArrowId = 108,
                            NeedDestroy = true,
                            Duration = 5,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                        };

        ManualArrow.Create(arrowData, arrowPosition);
    }

    public void DestroyArrowOnEnemyKillPanel()
    {
        ManualArrow.DestroyArrow(108);
    }

    public void CreateArrowOnEnemyInHallway()
    {
        var arrowPosition = new Vector3(-92, 470, -40);
        // Removing any existing arrow 666 first means repeated calls leave a single hallway arrow.
        ManualArrow.DestroyArrow(666);
        var arrowData = new ManualArrow.ManualArrowData
                        {
                            ArrowId = 666,
                            NeedDestroy = true,
                            Duration = 20,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                        };

        ManualArrow.Create(arrowData, arrowPosition);
    }

    public void DestroyArrowOnEnemyInHallway()
    {
        ManualArrow.DestroyArrow(666);
    }
}
