/*
 * Covers panels reached from the HUD and the settings, and what happens when a searched room is
 * played again. The avatar test drives the built game through HostProcess with script commands and
 * reads its screen dumps. The other tests play in the engine after NewProcess starts the game.
 * Both play-again tests leave room 9 through the exit button's confirm and then tap enter again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests
{
    [Fact]
    public void AvatarAndNamePickedInItsPanelAreOnTheHudAlsoAfterARestart()
    {
        var host = new HostProcess();
        // The first name typed is refused, and the first screen dump shows this through its error
        // text; a real name and avatar5 are then accepted, and the map trip saves them.
        string first = host.PlayFirstStart("save", "tap avatar", "wait 1", "tap nameTextField", "type ", "tap okButton", "screen",
            "type Watson", "tap okButton", "wait 1", "tap avatar5", "tap acceptButton", "wait 1", "screen", "tap Map", "wait 2");
        string second = host.Play("tap avatar", "wait 1", "screen");

        Assert.Contains("errorText \"Please type another name.\"", first);
        Assert.Contains("avatar picture a5", first);
        Assert.Contains("avatar picture a5", second);
        Assert.Contains("playerName \"Watson\"", second);
        // The line ends right after the panel name, so the avatar panel must be the only window
        // listed on the second run's screen.
        Assert.Contains("windows: AVATAR_PANEL\n", second);
        Assert.DoesNotContain("Exception", first + second);
    }

    [Fact]
    public void PlayAgainTakesTheRoomsHealthAndLoadsTheRoomAgain()
    {
        NewProcess.EnterRoom9();
        Assert.True(Engine.Tap("ExitSearchRoomButton"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("positiveButton"));
        Engine.Run(3f);
        // Health is read after leaving, so the difference measures only what entering again takes.
        int health = Game.GetPlayerStats().GetHealth();

        Assert.True(Engine.Tap("enterAgainButton"));
        Engine.Run(3f);

        Assert.Equal(9, SceneManager.GetSingleton().GetSceneId());
        Assert.Equal(health - 5, Game.GetPlayerStats().GetHealth());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayAgainWithTooLittleHealthOpensTheShopsFoods()
    {
        NewProcess.EnterRoom9();
        Assert.True(Engine.Tap("ExitSearchRoomButton"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("positiveButton"));
        Engine.Run(3f);
        // All health is removed, so entering again cannot be paid, and the game stays in the
        // hallway with the shop open.
        Game.GetPlayerStats().AddHealth(-Game.GetPlayerStats().GetHealth());

        Assert.True(Engine.Tap("enterAgainButton"));
        Engine.Run(2f);

        Assert.Equal("Hallway2", Application.loadedLevelName);
        Assert.True(Game.GetWindowState().ExistWindow("SHOP_PANEL"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CreditsListTheDevelopersAndClose()
    {
        NewProcess.StartNamedGame();
        Assert.True(Engine.Tap("settingsButton"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("aboutButton"));
        // The long runs give the credits panel time to open and, after back, time to close.
        Engine.Run(5f);
        Assert.Equal(Veltafen.DataResources.Res.GetDevelopersString(), UnityPlayer.FindByPath("CreditsPanel(Clone)/list/item/text").GetComponent<SpriteText>().Text);

        Assert.True(Engine.Tap("back"));
        Engine.Run(6f);
        Assert.False(Game.GetWindowState().ExistWindow("CREDITS_PANEL"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HelpWindowShowsItsPagesTheDiaryAndMoreGames()
    {
        NewProcess.StartNamedGame();
        Assert.True(Engine.Tap("helpButton"));
        Engine.Run(2f);

        Assert.True(Game.GetWindowState().ExistWindow("INFORMATION_PANEL"));
        var texts = Object.FindObjectsOfType<SpriteText>().Select(t => t.Text).ToList();
        // One help text comes from localization and the other two are fixed strings, each looked
        // for among every SpriteText in the scene.
        Assert.Contains(Veltafen.DataResources.Localization.GetText("Loc_HelpP_findObjText"), texts);
        Assert.Contains("The house", texts);
        Assert.Contains("Hidden rooms", texts);
        Assert.Empty(Engine.Errors);
    }
}
