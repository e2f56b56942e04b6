/*
 * Checks the famehall's story sets and how the story moves on through its chapters. Elements,
 * chapters and items are set straight on the game's managers, and the effect is read from panel
 * texts, the window state and, in the last test, from a new start on the same save folder. Search
 * plays a room from the map and then adds 50 health so the next room can be entered.
 */
using UnityEngine;
using Xunit;

public class StorySetTests
{
    private static string PageText(string page)
    {
        // Finds the page by name under the open set panel and returns its text, so
        // StoryCollectionPanel(Clone) must already be open.
        return GameObject.Find("StoryCollectionPanel(Clone)").transform.Find(page).GetComponent<SpriteText>().Text;
    }

    [Fact]
    public void FamehallOpensAStorySetWithThePagesThePlayerHas()
    {
        NewProcess.StartNamedGame();
        Game.GetPlayerStoryCollectionManager().AddElement("SC0001_E1");
        Game.GetPlayerStoryCollectionManager().AddElement("SC0001_E2");

        Assert.True(Engine.Tap("HudFamehall"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("SC0001"));
        Engine.Run(1f);

        Assert.Equal("Page 1", PageText("page1"));
        Assert.Equal("Page 2", PageText("page2"));
        // Only the first two elements were added, so the third page shows a question mark.
        Assert.Equal("?", PageText("page3"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AtTheStorysEndTheSettingsSwitchToNightmare()
    {
        NewProcess.StartNamedGame();
        // These three steps set up the story's end without playing it, and the settings panel then
        // offers restart and the mode switch.
        Game.GetQuestManager().ForceCompleteOfAllStoryQuests();
        Game.GetGameState().SetChapter(8);
        Game.GetInventoryManager().GetOtherManager().AddItem("CHSC0008", 1);
        Assert.True(Engine.Tap("settingsButton"));
        Engine.Run(1f);
        Assert.NotNull(UnityPlayer.FindByPath("SettingsPanel/restartButton"));

        Assert.True(Engine.Tap("switchModeButton"));
        Engine.Run(1f);
        NewProcess.GoByTheMap("Hallway2");

        Assert.Equal("Hallway2Nightmare", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A search from the map, as a player does it: by the hallway, the room's enter panel, every object.</summary>
    private static void Search(string hallway, string room)
    {
        NewProcess.GoByTheMap(hallway);
        NewProcess.SearchRoom(room);
        Game.GetPlayerStats().AddHealth(50);
    }

    [Fact]
    public void StoryQuestsFillTheFirstSetWhoseSealOpensChapterTwo()
    {
        NewProcess.StartNamedGame();
        Game.GetPlayerStats().AddExp(Veltafen.DataResources.Res.GetGamePlayResourceManager().GetExpForLevel(3));
        NewProcess.CloseWindows();

        // Room 4 is searched twice, and the four searches together complete Q0004 and fill set
        // SC0001, as asserted below.
        Search("Hallway1", "Room4");
        Search("Hallway2", "Room9");
        Search("Hallway1", "Room4");
        Search("Hallway1", "Room6");

        Assert.True(Game.GetQuestManager().IsCompleted("Q0004"));
        Assert.True(Game.GetPlayerStoryCollectionManager().IsFullCollection("SC0001"));
        Assert.True(Game.GetQuestManager().IsRunning("CHQ0001"));

        // The seal bought in the set's panel completes the seal quest; its objective's take opens chapter 2.
        UnityPlayer.Tap("CollectionFullDialog(Clone)/closeButton");
        Engine.Run(1f);
        Assert.True(Engine.Tap("HudFamehall"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("SC0001"));
        Engine.Run(1f);
        Assert.True(UnityPlayer.Tap("StoryCollectionPanel(Clone)/chargeElementView/buyChargeFrame/buyButton"));
        Engine.Run(1f);
        Assert.True(UnityPlayer.Tap("StoreBuyUseDialog(Clone)/buyButton"));
        Engine.Run(2f);
        Assert.True(Game.GetQuestManager().IsCompleted("CHQ0001"));
        // Each tap is asserted, so a window missing from this order fails the test; the last one
        // takes the objective, and the objective panel must then be gone.
        string[] closing = { "StoreBuyUseDialog(Clone)/closeButton", "StoryCollectionPanel(Clone)/closeButton", "Famehall(Clone)/closeButton",
            "SideQuestRewardPanel(Clone)/takeButton", "QuestDialogPanel(Clone)/skipButton", "ObjectivePanel(Clone)/takeButton" };
        foreach (string tap in closing)
        {
            Assert.True(UnityPlayer.Tap(tap));
            Engine.Run(2f);
        }
        Assert.False(Game.GetWindowState().ExistWindow("OBJECTIVE_PANEL"));
        NewProcess.GoByTheMap("Hallway2");
        // The chapter and the running Q0005 are read after a restart on the same folder, so they
        // come from the saves written by the map trip.
        NewProcess.Restart(Application.persistentDataPath);
        Assert.Equal(2, Game.GetGameState().GetChapter());
        Assert.True(Game.GetQuestManager().IsRunning("Q0005"));
        Assert.Empty(Engine.Errors);
    }
}
