using System.IO;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartLoadsTheHomeLevelAndStartsTheTutorial()
    {
        NewProcess.StartGame();

        Assert.Equal(15, SceneManager.GetSingleton().GetSceneId());
        Assert.Equal(Res.GetLocationManager().GetScene(15), Application.loadedLevelName);
        Assert.Equal("ms_100", Game.GetManualManager().GetCurrentStep());
        Assert.True(Game.GetWindowState().ExistWindow("INPUT_NAME_DIALOG"));
        Assert.Empty(Engine.Errors);
    }
}
