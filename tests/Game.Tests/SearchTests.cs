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
}
