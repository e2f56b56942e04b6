using System.IO;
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
        Assert.Equal(Res.GetLocationManager().GetScene(2), Application.loadedLevelName);
        Assert.Equal("ms_100", Game.GetManualManager().GetCurrentStep());
        Assert.True(Game.GetWindowState().ExistWindow("INPUT_NAME_DIALOG"));
        Assert.Empty(Engine.Errors);
    }
}
