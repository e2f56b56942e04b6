/*
 * Test panel with two columns of layout buttons for driving manual-related UI and quest flow by
 * hand. The left column opens a learning panel with fixed texts and spawns manual arrows, one per
 * direction. The right column logs the state of quest MQ0001, restarts the manual at a named step,
 * runs quests manually and opens the network panel. Every action goes through the Game accessors,
 * so it acts on live game state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Quests;

public class ManualTest : BaseTest
{

    public override void OnGUI()
    {
        // One horizontal group wraps two vertical groups to form two columns; every Begin needs
        // its matching End, or GUILayout reports mismatched groups.
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        layout_button("Show learning pnl", () =>
        {
            var list = new List<string>()
            {
                "this is test text 1",
                "this is test text 2" ,
                "this is test text 3"
            };
            // The close callback ignores its argument and only logs.
            Action<object> action = (t) =>
            {
                Debug.Log("learning panel closed");
            };
            var data = new LearningPanel.Data() { Texts = list, CloseAction = action };
            LearningPanel.Create(data);
        });

        layout_button("Up->Down", () =>
            {
                var data = new ManualArrow.ManualArrowData();
                data.NeedDestroy = false;
                data.MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown;

                // The four arrows share y and z but use x = -400, -200, 200 and 400, so they
                // appear side by side.
                ManualArrow.Create(data, new Vector3(-400.0f, 0, -90.0f));

            });

        layout_button("Down->Up", () =>
        {
            var data = new ManualArrow.ManualArrowData();
            data.NeedDestroy = false;
            data.MoveDirection = ManualArrow.ManualArrowMoveDirection.DownToUp;

            ManualArrow.Create(data, new Vector3(-200.0f, 0, -90.0f));

        });

        layout_button("Left->Right", () =>
        {
            var data = new ManualArrow.ManualArrowData();
            data.NeedDestroy = false;
            data.MoveDirection = ManualArrow.ManualArrowMoveDirection.LeftToRight;

            ManualArrow.Create(data, new Vector3(200.0f, 0, -90.0f));

        });

        layout_button("Right->Left", () =>
        {
            var data = new ManualArrow.ManualArrowData();
            data.NeedDestroy = false;
            data.MoveDirection = ManualArrow.ManualArrowMoveDirection.RightToLeft;

            ManualArrow.Create(data, new Vector3(400.0f, 0, -90.0f));

        });
        GUILayout.EndVertical();

        GUILayout.BeginVertical();
        layout_button("Print MQ0001 info", () =>
        {
            var quest = Game.GetQuestManager().GetQuest("MQ0001");

            string s = string.Empty;

            // Builds one multi-line report with a value per line via nl, then logs it once.
            s += "status: " + quest.GetState().GetStatus().ToString() + nl;
            s += "name: " + quest.GetData().GetName() + nl;
            s += "start conditions is valid: " + quest.GetStartManager().AllConditionsIsValid().ToString() + nl;
            s += "final conditions is validL " + quest.GetCompleteManager().AllConditionsIsValid().ToString() + nl;
            Debug.Log(s);
        });

        layout_button("Run set ms_200", () =>
        {
            // The step is set before StartCurrentStep, so the start applies to the newly chosen
            // step rather than the previous one.
            Game.GetManualManager().SetManualCompleted(false);
            Game.GetManualManager().SetCurrentStep("ms_200");
            Game.GetManualManager().StartCurrentStep(null);
        });

        layout_button("Run set ms_100", () =>
        {
            Game.GetManualManager().SetManualCompleted(false);
            Game.GetManualManager().SetCurrentStep("ms_100");
            Game.GetManualManager().StartCurrentStep(null);
        });

        layout_button("Test MQ0002", () =>
        {
            // Unlike the ms_ buttons, this marks the manual completed before resetting and running
            // the quest.
            Game.GetManualManager().SetManualCompleted(true);
            Game.GetQuestManager().GetManualQuestHelper().ResetAll();
            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0002");
        });

        layout_button("Network Panel", () =>
        {
            NetworkPanel.Create(NetworkPanel.OpenedTab.Players);
        });

        layout_button("Run MQ0008", () =>
        {
            // The quest is started before its controller shows the intro.
            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0008");
            Game.GetManualManager().GetMQ0008Controller().ShowIntro();
        });
        

        GUILayout.EndVertical();

        GUILayout.EndHorizontal();
    }
  
}
