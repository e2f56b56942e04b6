/*
 * Covers the first start and the tutorial it leads into. NewProcess.StartGame leaves the player on
 * scene 15 with no name dialog; the first hallway then starts step ms_100 and asks for the name.
 * The tutorial test loops until the manual manager reports completion, for at most 60 rounds of
 * two seconds. Each round taps a closer first, otherwise what the current step points at,
 * otherwise the first active searchable object.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartOpensTheMapAndTheFirstHallwayStartsTheTutorial()
    {
        NewProcess.StartGame();
        Assert.Equal(15, SceneManager.GetSingleton().GetSceneId());
        Assert.False(Game.GetWindowState().ExistWindow("INPUT_NAME_DIALOG"));

        Assert.True(Engine.Tap("Hallway2"));
        Engine.Run(2f);
        // The loaded level is compared with the scene name that the location manager gives for
        // location 2.
        Assert.Equal(Res.GetLocationManager().GetScene(2), Application.loadedLevelName);
        Assert.Equal("ms_100", Game.GetManualManager().GetCurrentStep());
        Assert.True(Game.GetWindowState().ExistWindow("INPUT_NAME_DIALOG"));

        // An empty name is refused: the dialog stays.
        Assert.True(Engine.Tap("okButton"));
        Engine.Run(1f);
        Assert.True(Game.GetWindowState().ExistWindow("INPUT_NAME_DIALOG"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TutorialIsPlayedThroughToItsLastStep()
    {
        NewProcess.StartGameAndTypeTheName();
        // What the steps' arrows point at; their panels, the rank rewards and the rooms' panels are closed as the player does,
        // and in a search room the objects to find are taken.
        var pointed = new Dictionary<string, string> { { "ms_102", "Room9" }, { "ms_106", "ToolMagnifier" },
            { "ms_202", "QuestListPanel/questListController/StartQuestListItem(Clone)[1]/questInfoButton" }, { "ms_204", "Room14" } };
        string[] closers = { "LearningPanel/closeButton", "getRewardButton", "ExitRoomPanel/closeBigButton", "LevelUpPanel/closeButton", "acceptButton",
            "closedRoomButton", "takeButton" };
        for (int i = 0; i < 60 && !Game.GetManualManager().IsManualCompleted(); i++)
        {
            string step = Game.GetManualManager().GetCurrentStep();
            string target;
            // Any stops at the first tap that succeeds, so at most one closer is tapped per round,
            // and the step's own target is tapped only when none succeeded.
            if (!closers.Any(UnityPlayer.Tap))
            {
                // At ms_106 the magnifier is tapped only until the manual manager records it as
                // clicked, and after that the round falls through to tapping objects to find.
                if (pointed.TryGetValue(step, out target) && (step != "ms_106" || !Game.GetManualManager().IsMagnifierClicked()))
                    UnityPlayer.Tap(target);
                else
                    Engine.Tap(Object.FindObjectsOfType<SearchableObject>().Where(o => o.IsActive()).Select(o => o.name).FirstOrDefault() ?? "");
            }
            Engine.Run(2f);
        }

        Assert.True(Game.GetManualManager().IsManualCompleted());
        Assert.Equal("ms_208", Game.GetManualManager().GetCurrentStep());
        Assert.Empty(Engine.Errors);
    }
}
