/*
 * Guides manual quest MQ0007 through two scene loads. HandleLevelLoad is meant to run after each
 * level load. Entering a hallway at stage below 10 moves the quest to stage 10 and queues a dialog
 * whose close shows a HUD arrow. Entering the delivery room at exactly stage 10 moves it to 20 and
 * queues the end dialog, whose close completes the quest. So the hallway must be visited before
 * the delivery room counts.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

public class MQ0007Controller
{
    public void ShowIntro()
    {
        var manager = Game.GetManualManager();
        if (manager.IsManualCompleted())
        {
            return;
        }

        var texts = new List<string> { Localization.GetText("MQ0007_intro") };
        var data = new LearningPanel.Data
        {
            SpeecherId = 1,
            Texts = texts,
        };

        LearningPanel.Create(data);
    }

    public void HandleLevelLoad()
    {
        // Nothing runs unless the scene manager and game controller exist and the game is
        // initialized. A load during startup is ignored.
        if (Singleton<SceneManager>.GetSingleton() &&
            Singleton<GameController>.GetSingleton() &&
            Singleton<GameController>.GetSingleton().GameInitialized)
        {
            var mq0007Quest = Game.GetQuestManager().GetQuest("MQ0007");
            // The quest must be both running and accepted. A quest that is offered but not yet
            // accepted does not react to location changes.
            if (mq0007Quest.IsRunning() && mq0007Quest.GetState().IsAccepted())
            {
                var locationType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
                if (locationType == LocationType.hallway)
                {
                    if (mq0007Quest.GetStage() < 10)
                    {
                        // The stage is raised before the dialog is only queued, so loading another
                        // hallway before the dialog appears cannot queue it twice.
                        mq0007Quest.SetStage(10);
                        System.Action<object> action = t =>
                        {
                            var data1 = new LearningPanel.Data
                            {
                                SpeecherId = 1,
                                Texts = new List<string> { Localization.GetText("MQ0007_hall") },
                                CloseAction = t1 =>
                                {
                                    ShowTargetArrow();
                                }
                            };
                            LearningPanel.Create(data1);
                        };

                        // The dialog is handed to ExecuteWhenNoWindow with 0.5f instead of opening
                        // at once, so it is deferred to that scheduler.
                        Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(action, 0.5f);
                    }
                }
                else if (locationType == LocationType.deliveryRoom)
                {
                    // This needs exactly stage 10: reaching the delivery room first (stage 0) or
                    // again after completion (stage 20) does nothing.
                    if (mq0007Quest.GetStage() == 10)
                    {
                        mq0007Quest.SetStage(20);
                        System.Action<object> action = t =>
                        {
                            var data1 = new LearningPanel.Data
                                        {
                                            SpeecherId = 1,
                                            Texts = new List<string> { Localization.GetText("MQ0007_end") },
                                            CloseAction = t1 =>
                                            {
                                                Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0007");
                                            }
                                        };
                            LearningPanel.Create(data1);
                        };

                        Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(action, 0.5f);
                    }
                }
            }
        }
    }

    public void ShowTargetArrow()
    {
        // The HUD button list is scrolled to its first item before arrow 109 is drawn at a fixed
        // position. Any existing 109 is removed first so repeats do not stack.
        Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().ScrollToItem(Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().GetItem(0), 0.1f);
        ManualArrow.DestroyArrow(109);
        var arrowPosition = new Vector3(870, -500, -15);
        var arrowData = new ManualArrow.ManualArrowData
                        {
                            ArrowId = 109,
                            NeedDestroy = true,
                            Duration = 5,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                        };

        ManualArrow.Create(arrowData, arrowPosition);
    }
}
