/*
 * Walks the player through manual quest MQ0006 by stage. Closing the intro shows the HUD
 * collection arrow (105) while the stage is below 10. Closing the collections dialog points at a
 * charge button (106) and sets stage 20. Closing the final dialog sets stage 30 and completes the
 * quest. Each arrow check reads the quest's stage when it runs, so arrows stop appearing once the
 * quest has moved past their step.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

public class MQ0006Controller
{
    public void ShowMQ0006Intro()
    {
        var manager = Game.GetManualManager();
        if (manager.IsManualCompleted())
        {
            return;
        }

        var texts = new List<string> { Localization.GetText("MQ0006_intro") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 2,
            Texts = texts,
            CloseAction = t => { this.CreateHudCollectionArrow(); },
        };

        LearningPanel.Create(data);
    }

    public void CreateHudCollectionArrow()
    {
        // The old arrow is removed before the stage check, so a call made after stage 10 clears
        // the arrow without drawing a new one.
        ManualArrow.DestroyArrow(105);
        var quest = Game.GetQuestManager().GetQuest("MQ0006");
        if (quest.IsRunning() && quest.GetStage() < 10)
        {
            var arrowPosition = new Vector3(35, -400, -15);
            // Unlike the other arrows, this one sets no NeedDestroy or Duration. It stays until
            // DestroyHudCollectionArrow or another call here removes it.
            var arrowData = new ManualArrow.ManualArrowData
                            {
                                ArrowId = 105,
                                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                                Type = ManualArrow.ArrowType.Tap,
                            };

            ManualArrow.Create(arrowData, arrowPosition);
        }
    }

    public void DestroyHudCollectionArrow()
    {
        ManualArrow.DestroyArrow(105);
    }

    public void CreateChargeCollectionArrow()
    {
        var quest = Game.GetQuestManager().GetQuest("MQ0006");
        if (quest.IsRunning() && quest.GetStage() < 30)
        {
            // The stage is checked now, but the frame search runs ten frames later, so it only
            // sees the ChargeCollectionFrame objects present at that time.
            Singleton<GameController>.GetSingleton().ExecuteAfterFrames(() =>
            {
                var frames = SceneUtils.FindObjectsOfType<ChargeCollectionFrame>();
                foreach (var frame in frames)
                {
                    // Frames with no collection are skipped. Every frame holding collection C00001
                    // gets its own arrow 106, parented to that frame's charge button so the offset
                    // is relative to the button.
                    if (frame.GetCollection() != null && frame.GetCollection().GetId() == "C00001")
                    {
                        var arrowData = new ManualArrow.ManualArrowData
                                        {
                                            ArrowId = 106,
                                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                                            Type = ManualArrow.ArrowType.Tap,
                                            NeedDestroy = true,
                                            Duration = 3,
                                            HasParent = true,
                                            ParentObject = frame.GetChargeButton().gameObject,
                                        };
                        ManualArrow.Create(arrowData, new Vector3(0, 196, -2));
                    }
                }
            }, 10);
        }
    }

    public void DestroyChargeCollectionArrow()
    {
        ManualArrow.DestroyArrow(106);
    }

    public void ShowCollectionsDialog()
    {
        var texts = new List<string> { Localization.GetText("MQ0006_collection_panel") };
        var data = new LearningPanel.Data
                        {
                            SpeecherId = 2,
                            Texts = texts,
                            CloseAction = t =>
                                            {
                                                // The arrow is requested before the stage becomes
                                                // 20. Either order passes its stage-below-30 check.
                                                this.CreateChargeCollectionArrow();
                                                Game.GetQuestManager().GetQuest("MQ0006").SetStage(20);
                                            },
                        };

        LearningPanel.Create(data);
    }

    public void ShowFinalDialog()
    {
        var texts = new List<string> { Localization.GetText("MQ0006_end") };
        var data = new LearningPanel.Data
                        {
                            SpeecherId = 2,
                            Texts = texts,
                            CloseAction = t =>
                                            {
                                                // Stage 30 is set before completion, which also
                                                // stops any later CreateChargeCollectionArrow call
                                                // from drawing.
                                                Game.GetQuestManager().GetQuest("MQ0006").SetStage(30);
                                                Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0006");
                                            },
                        };

        LearningPanel.Create(data);
    }
}
