/*
 * Cheat panel with one column of buttons that change player state directly. They grant currency
 * and experience, skip the manual, wipe PlayerPrefs and quit, restart or finish the story, switch
 * the game mode, and delete two stored date keys. Some buttons save and then call
 * ObjectUtils.ReloadSelf after changing state. Each action runs inside its click check, so it
 * happens once per click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

public class StoreTest : BaseTest
{
    public override void OnGUI()
    {
        GUILayout.BeginVertical();
        layout_button("Add 100$", () =>
        {
            Game.GetPlayerStats().AddGold(100);
        });

        layout_button("Add 1000 coins", () =>
        {
            Game.GetPlayerStats().AddSilver(1000);
        });

        layout_button("Skip tutor", () =>
        {
            // Saving comes before the reload, so the skipped state is written first.
            Game.GetManualManager().SkipManual();
            Game.Save();
            ObjectUtils.ReloadSelf();
        });

        layout_button("Restart and exit", () =>
        {
            // Deletes every PlayerPrefs key, then quits; Application.Quit has no effect inside the
            // editor.
            PlayerPrefs.DeleteAll();
            Application.Quit();
        });

        layout_button("Add 100 EXP", () =>
            {
                Game.GetPlayerStats().AddExp(100);
            });

        layout_button("Add 1000 EXP", () =>
        {
            Game.GetPlayerStats().AddExp(1000);
        });
        layout_button("Restart Story", () =>
        {
            // Runs only when the confirm dialog's positive action fires. It resets story quests,
            // sets chapter 1, clears the story collection and moves nightmare mode back to normal.
            // Not-started quests are run last, after the reset.
            Action<object> yes = (t) =>
             {
                 Game.GetQuestManager().ResetStoryQuests();
                 Game.GetGameState().SetChapter(1);
                 Game.GetPlayerStoryCollectionManager().RemoveAll();

                 if (Game.GetGameState().GetGameMode() == GameMode.nightmare)
                 {
                     Game.GetGameState().SetGameMode(GameMode.normal);
                 }
                 Game.GetQuestManager().RunNotStartedQuests();
             };
            var data = new ConfirmDialog.InitData
                {
                    DialogTitle = Localization.GetText("restart_story_confirm_dlg_title"),
                    DialogText = Localization.GetText("restart_story_confirm_dlg_text"),
                    DialogImage = null,
                    DialogType = ConfirmDialog.DialogType.Apply,
                    PositiveAction = yes,
                    NegativeAction = null
                };
                ConfirmDialog.ShowDialog(data);
        });

        layout_button("change mode", () =>
        {
            // Flips between the two modes: normal becomes nightmare, and any other mode becomes
            // normal; both branches reload.
            if (Game.GetGameState().GetGameMode() == GameMode.normal)
            {
                Game.GetGameState().SetGameMode(GameMode.nightmare);
                ObjectUtils.ReloadSelf();

            }
            else
            {
                Game.GetGameState().SetGameMode(GameMode.normal);
                ObjectUtils.ReloadSelf();
            }
        });

        layout_button("daily bonus", () =>
        {
            SceneUtils.FindObjectOfType<DailyBonusController>().DailyBonusTest();
        });


        layout_button("ResetDiscountShowPanel", () =>
        {
            // Removes only this one key; all other prefs stay.
            PlayerPrefs.DeleteKey("DISCOUNT_LAST_DATE");
        });

        layout_button("ResetHotPanel", () =>
        {
            PlayerPrefs.DeleteKey("HOT_OFFER_DATE");
        });

        layout_button("FinishStory", () =>
        {
            Game.GetQuestManager().ForceCompleteOfAllStoryQuests();
            // After every story quest is forced complete, the chapter is set to 8.
            Game.GetGameState().SetChapter(8);
        });

        layout_button("ShowEndOfStoryPanel", () =>
        {
            // The panel builder is passed to ExecuteWhenNoWindow with 0.1f instead of running at
            // once; on close, settings open only if no window remains.
            GameController.GetSingleton().ExecuteWhenNoWindow((t) =>
            {
                var text = new List<string>();
                text.Add(Localization.GetText("end_of_story_message_panel_text_1"));
                text.Add(Localization.GetText("end_of_story_message_panel_text_2"));
                text.Add(Localization.GetText("end_of_story_message_panel_text_3"));

                var data = new EndOfStoryMessagePanel.Data() { SpeecherId = 1, Texts = text, CloseAction = (t1) =>
                    {
                        if (!Game.GetWindowState().ExistWindows())
                        {
                            SettingsPanel.Create();
                        }
                    } 
                };
                EndOfStoryMessagePanel.Create(data);
            },0.1f);
        });

        GUILayout.EndVertical();
    }
}
