using System.IO;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

public class StartTests
{
    /// <summary>
    /// The game started as the player starts it, on saves of its own, and run for some seconds.
    /// </summary>
    public static void StartGame(float seconds = 3f)
    {
        NewProcess.Begin();
        UnityPlayer.Boot(Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName()));
        Engine.Run(seconds);
    }

    [Fact]
    public void FirstStartLoadsTheHomeLevelAndStartsTheTutorial()
    {
        StartGame();

        Assert.Equal(15, SceneManager.GetSingleton().GetSceneId());
        Assert.Equal(Res.GetLocationManager().GetScene(15), Application.loadedLevelName);
        Assert.Equal("ms_100", Game.GetManualManager().GetCurrentStep());
        Assert.True(Game.GetWindowState().ExistWindow("INPUT_NAME_DIALOG"));
        Assert.Empty(Engine.Errors);
    }
}
