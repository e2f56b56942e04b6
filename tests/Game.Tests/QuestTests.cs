using UnityEngine;
using Veltafen.Quests;
using Xunit;

public class QuestTests
{
    [Fact]
    public void SideQuestStartsOnlyOnceThePlayerHasItsLevel()
    {
        NewProcess.StartNamedGame();
        QuestManager quests = Game.GetQuestManager();
        quests.RunNotStartedQuests();
        Assert.Equal(QuestStatus.not_started, quests.GetQuest("SQ2001").GetState().GetStatus());

        Game.GetPlayerStats().AddExp(Veltafen.DataResources.Res.GetGamePlayResourceManager().GetExpForLevel(2));
        NewProcess.CloseWindows();
        quests.RunNotStartedQuests();
        quests.RunNotStartedQuests();

        Assert.True(quests.IsRunning("SQ2001"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ExploreQuestCompletesAfterItsRoomIsSearchedAndItsRewardIsTaken()
    {
        NewProcess.EnterRoom("Hallway1", "Room4");
        Assert.True(Game.GetQuestManager().IsRunning("SQ3001"));
        NewProcess.SearchToTheEnd();
        Assert.True(Engine.Tap("closeBigButton"));
        Engine.Run(3f);
        NewProcess.TakeRankRewards();

        Assert.True(Game.GetQuestManager().IsCompleted("SQ3001"));
        int silver = Game.GetPlayerStats().GetSilver();
        Assert.True(Engine.Tap("takeButton"));
        Engine.Run(2f);
        Assert.Equal(silver + 60, Game.GetPlayerStats().GetSilver());
        Assert.Empty(Engine.Errors);
    }
}
