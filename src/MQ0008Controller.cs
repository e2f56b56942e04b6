/*
 * Runs manual quest MQ0008, teaching the player to buy and use food F0001. The intro dialog is
 * deferred until no window is open. Its close shows the quest start panel, and that panel's close
 * points at the HUD. Later store events drive stages 0 to 20 (bought) to 30 (used). Each store
 * step clears the previous arrow: food tile 111, buy button 112, use button 113. The end dialog's
 * close completes the quest.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

public class MQ0008Controller
{
    public void ShowIntro()
    {
        var manager = Game.GetManualManager();
        if (manager.IsManualCompleted())
        {
            return;
        }

        // The quest is fetched now and captured by the nested lambdas, so the start panel later
        // uses this same quest object.
        var mq0008Quest = Game.GetQuestManager().GetQuest("MQ0008");
        System.Action<object> action = t =>
            {
                var data1 = new LearningPanel.Data
                            {
                                SpeecherId = 2,
                                Texts = new List<string> { Localization.GetText("MQ0008_intro") },
                                CloseAction = t1 =>
                                              {
                                                  var startData = mq0008Quest.GetStartQuestPanelData();
                                                  // The start panel data comes from the quest, and
                                                  // only its CloseAction is replaced so the HUD arrow
                                                  // follows the panel.
                                                  startData.CloseAction = t2 => this.ShowHudPanelArrow();
                                                  StartQuestPanel.Create(startData);
                                              }
                            };
                LearningPanel.Create(data1);
            };

        Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(action, 0.5f);
    }

    public void ShowHudPanelArrow()
    {
        // Scrolling the HUD list to its first item before drawing arrow 110 at fixed coordinates
        // matches how MQ0007 places its arrow.
        Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().ScrollToItem(Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().GetItem(0), 0.1f);
        ManualArrow.DestroyArrow(110);
        var arrowData = new ManualArrow.ManualArrowData
                        {
                            ArrowId = 110,
                            NeedDestroy = true,
                            Duration = 5,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                        };

        var arrowPosition = new Vector3(-300, -530, -20);
        ManualArrow.Create(arrowData, arrowPosition);
    }

    public void DestroyHudPanelArrow()
    {
        ManualArrow.DestroyArrow(110);
    }

    public void CreateArrowOnFood()
    {
        var quest = Game.GetQuestManager().GetQuest("MQ0008");
        // Food arrows are only offered before the purchase, while the stage is below 20.
        if (quest.IsRunning() && quest.GetStage() < 20)
        {
            ManualArrow.DestroyArrow(111);
            // The search runs ten frames later, so the views found are those existing then, not at
            // call time.
            Singleton<GameController>.GetSingleton().ExecuteAfterFrames(() =>
            {
                var views = SceneUtils.FindObjectsOfType<FoodStoreView>();
                foreach (var view in views)
                {
                    // Views without data are skipped. Every view showing F0001 can receive an
                    // arrow parented to it.
                    if (view.GetData() != null && view.GetData().GetId() == "F0001")
                    {
                        var arrowData = new ManualArrow.ManualArrowData
                        {
                            ArrowId = 111,
                            NeedDestroy = true,
                            Duration = 5,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                            HasParent = true,
                            ParentObject = view.gameObject,
                        };

                        var arrowPosition = new Vector3(-130, 100, -0.2f);
                        // Any ManualArrow already under the view, not only id 111, blocks a second
                        // one, so repeated calls keep one arrow per view.
                        if (view.GetComponentInChildren<ManualArrow>() == null)
                        {
                            ManualArrow.Create(arrowData, arrowPosition);
                        }
                    }
                }
            }, 10);
        }
    }

    public void DestroyArrowOnFood()
    {
        ManualArrow.DestroyArrow(111);
    }

    public void buy_use_panel_opened(IStoreElementData element)
    {
        Quest mq0008Quest = Game.GetQuestManager().GetQuest("MQ0008");
        // The food arrow is cleared whenever any store element panel opens, even for other items
        // or after the stage passed 20.
        DestroyArrowOnFood();
        // For example, opening F0001 at stage 0 shows arrow 112, while opening F0001 at stage 20
        // shows nothing.
        if (mq0008Quest.IsRunning() && mq0008Quest.GetStage() < 20 && element.GetId() == "F0001")
        {
            var arrowData = new ManualArrow.ManualArrowData
            {
                ArrowId = 112,
                NeedDestroy = true,
                Duration = 5,
                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                Type = ManualArrow.ArrowType.Tap,
            };

            var arrowPosition = new Vector3(-246, 70, -115);
            ManualArrow.Create(arrowData, arrowPosition);
        }
    }

    public void DestroyArrowOnBuyButton()
    {
        ManualArrow.DestroyArrow(112);
    }

    public void BuyF0001()
    {
        // The buy arrow is always cleared. The stage moves only on the first purchase while below
        // 20, and only then does the use arrow appear.
        DestroyArrowOnBuyButton();
        Quest mq0008Quest = Game.GetQuestManager().GetQuest("MQ0008");
        if (mq0008Quest.IsRunning() && mq0008Quest.GetStage() < 20)
        {
            mq0008Quest.SetStage(20);
            this.create_use_arrow_on_store_buy_use_dialog();
        }
    }

    public void create_use_arrow_on_store_buy_use_dialog()
    {
        var arrowData = new ManualArrow.ManualArrowData
                        {
                            ArrowId = 113,
                            NeedDestroy = true,
                            Duration = 5,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                        };

        var arrowPosition = new Vector3(205, 70, -115);
        ManualArrow.Create(arrowData, arrowPosition);
    }

    public void destroy_use_arrow_on_store_buy_use_dialog()
    {
        ManualArrow.DestroyArrow(113);
    }

    public void UseF0001()
    {
        destroy_use_arrow_on_store_buy_use_dialog();
        Quest mq0008Quest = Game.GetQuestManager().GetQuest("MQ0008");
        // This requires exactly stage 20. Using food before buying (stage 0) or a second time
        // (stage 30) shows no dialog, though arrow 113 is still cleared.
        if (mq0008Quest.IsRunning() && mq0008Quest.GetStage() == 20)
        {
            // Stage 30 is set before the dialog, so the quest is only completed when that dialog
            // is closed.
            mq0008Quest.SetStage(30);
            var data1 = new LearningPanel.Data
                        {
                            SpeecherId = 2,
                            Texts = new List<string> { Localization.GetText("MQ0008_end_dialog") },
                            CloseAction = t =>
                                          {
                                              Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0008");
                                          }
                        };
            LearningPanel.Create(data1);
        }
    }
}
