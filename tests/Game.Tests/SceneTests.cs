using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void ScreenshotButtonWritesAPictureAndOpensTheScreenshotPanel()
    {
        NewProcess.WithServer(() =>
        {
            NewProcess.EnterRoom9();
            Assert.True(Engine.Tap("ScreenshotButton"));
            Engine.Run(6f);

            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ScreenShot0.png")));
            Assert.True(Game.GetWindowState().ExistWindow("SCREENSHOT_PANEL"));
            Assert.Empty(Engine.Errors);
        });
    }

    [Fact]
    public void FiveQuickMissesOpenThePenaltyPanel()
    {
        NewProcess.EnterRoom9();
        // Four misses half a second apart stay below the limit, and the fifth, 0.3 seconds later,
        // opens the penalty panel.
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Engine.Tap("ObjectMissCollider"));
            Engine.Run(0.5f);
        }
        Assert.False(Game.GetWindowState().ExistWindow("PENALTY_PANEL"));

        Assert.True(Engine.Tap("ObjectMissCollider"));
        Engine.Run(0.3f);
        Assert.True(Game.GetWindowState().ExistWindow("PENALTY_PANEL"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StandaloneBuildSavesToFilesThatASecondStartReads()
    {
        var host = new HostProcess("standalone=\"false\"", "standalone=\"true\"");
        host.PlayFirstStart("save", "tap Map", "wait 2");
        // A profile0 folder anywhere under the host folder shows that the first start wrote its
        // saves to files.
        Assert.NotEmpty(Directory.GetDirectories(host.Folder, "profile0", SearchOption.AllDirectories));

        string second = host.Play("screen");

        Assert.Contains("playerName \"Holmes\"", second);
        Assert.DoesNotContain("Exception", second);
    }
}
