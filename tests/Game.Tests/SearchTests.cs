/*
 * Follows room searches from entry to result: room 9 with its reward and level-up, a room in night
 * mode, and the tools used during a search. NewProcess.EnterRoom9 and SearchToTheEnd do the
 * entering and the tapping of every active searchable object. The tests then read the game state,
 * player stats and window state.
 */
using UnityEngine;
using Xunit;

public class SearchTests
{
    [Fact]
    public void RoomSearchedToTheEndGivesItsReward()
    {
        NewProcess.EnterRoom9();
        Assert.Equal(9, SceneManager.GetSingleton().GetSceneId());
        // In a search room the HUD's store button does not respond to a tap, while the same tap
        // works back in the hallway.
        Assert.False(Engine.Tap("HudStore"));

        NewProcess.SearchToTheEnd();

        Assert.Equal(SearchResultStatus.success, Game.GetGameState().GetLastSearchResultStatus());
        Assert.True(Game.GetWindowState().ExistWindow("EXIT_ROOM_PANEl"));
        // Silver and max health are read before the exit panel's button is tapped, because that
        // tap pays out the reward and the experience.
        int silver = Game.GetPlayerStats().GetSilver();
        int maxHealth = Game.GetPlayerStats().GetMaxHealth();
        Assert.True(Engine.Tap("closeBigButton"));
        Engine.Run(1f);
        Assert.True(Game.GetPlayerStats().GetSilver() > silver);

        // Its experience raises the level: more health, all of it restored, and the level-up panel.
        Assert.Equal(2, Game.GetPlayerStats().GetLevel());
        Assert.True(Game.GetPlayerStats().GetMaxHealth() > maxHealth);
        Assert.True(Game.GetPlayerStats().IsFullHealth());
        NewProcess.TakeRankRewards();
        Engine.Run(2f);
        Assert.True(Game.GetWindowState().ExistWindow("LEVEL_UP_PANEL"));

        // Back in the hallway the HUD is there again.
        NewProcess.CloseWindows();
        Assert.True(Engine.Tap("HudStore"));
        Engine.Run(1f);
        Assert.True(Game.GetWindowState().ExistWindow("SHOP_PANEL"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NightRoomIsSearchedToTheEnd()
    {
        NewProcess.StartNamedGame();
        // Location 9's mode is set to 1 before entering, and the room then loads with a NightSpot,
        // as checked below.
        Game.GetPlayerLocationsManager().SetLocationMode(9, 1);
        Assert.True(Engine.Tap("Room9"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("openedRoomButton"));
        Engine.Run(3f);
        Assert.NotNull(Object.FindObjectOfType<NightSpot>());

        NewProcess.SearchToTheEnd();

        Assert.Equal(SearchResultStatus.success, Game.GetGameState().GetLastSearchResultStatus());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ToolsAreTakenFromTheInventoryAndOneRunOutIsBoughtInTheSearch()
    {
        NewProcess.EnterRoom9();
        var tools = Game.GetInventoryManager().GetToolManager();
        int magnifiers = tools.GetItemCount("T001");
        int clocks = tools.GetItemCount("T003");
        Assert.True(Engine.Tap("ToolMagnifier"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("ToolClock"));
        Engine.Run(1f);
        Assert.Equal(magnifiers - 1, tools.GetItemCount("T001"));
        Assert.Equal(clocks - 1, tools.GetItemCount("T003"));
        // Both tools were taken from the inventory, and the clock also pauses the search timer.
        Assert.True(Singleton<SearchTimer>.GetSingleton().IsPaused());

        // The clock's pause ends; with no clock left, its button offers one for gold.
        Engine.Run(41f);
        // The 41-second run outlasts the clock's pause, and gold is read now so that the purchase
        // shows as a drop.
        int gold = Game.GetPlayerStats().GetGold();
        Assert.True(Engine.Tap("ToolClock"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("buyButton"));
        Engine.Run(2f);
        // The used clock left a count of zero, so the one bought in the search brings it to
        // exactly 1.
        Assert.Equal(1, tools.GetItemCount("T003"));
        Assert.True(Game.GetPlayerStats().GetGold() < gold);
        Assert.Empty(Engine.Errors);
    }
}
