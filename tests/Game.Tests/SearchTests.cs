using UnityEngine;
using Xunit;

public class SearchTests
{
    [Fact]
    public void RoomSearchedToTheEndGivesItsReward()
    {
        NewProcess.EnterRoom9();
        Assert.Equal(9, SceneManager.GetSingleton().GetSceneId());

        NewProcess.SearchToTheEnd();

        Assert.Equal(SearchResultStatus.success, Game.GetGameState().GetLastSearchResultStatus());
        Assert.True(Game.GetWindowState().ExistWindow("EXIT_ROOM_PANEl"));
        int silver = Game.GetPlayerStats().GetSilver();
        Assert.True(Engine.Tap("closeBigButton"));
        Engine.Run(1f);
        Assert.True(Game.GetPlayerStats().GetSilver() > silver);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NightRoomIsSearchedToTheEnd()
    {
        NewProcess.StartNamedGame();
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
}
