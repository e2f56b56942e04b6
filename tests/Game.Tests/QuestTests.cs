using UnityEngine;
using Veltafen.Quests;
using Xunit;

public class QuestTests
{
    [Fact]
    public void SideQuestStartsAtItsLevelAndItsRewardIsTaken()
    {
        NewProcess.StartNamedGame();
        QuestManager quests = Game.GetQuestManager();
        quests.RunNotStartedQuests();
        quests.RunNotStartedQuests();
        Assert.Equal(QuestStatus.not_started, quests.GetQuest("SQ2001").GetState().GetStatus());

        Game.GetPlayerStats().AddExp(100);
        Engine.Run(1f);
        Assert.True(Engine.Tap("closeButton"));
        Engine.Run(1f);
        quests.RunNotStartedQuests();
        quests.RunNotStartedQuests();
        Assert.True(quests.IsRunning("SQ2001"));
        Engine.Run(1f);
        while (Engine.Tap("acceptButton"))
            Engine.Run(1f);

        quests.CompleteQuests(QuestType.side_kill_enemy);
        Assert.True(quests.IsRunning("SQ2001"));
        quests.IncreaseEnemyCounterOnRunningSideKillEnemyQuests("E0001", 1);
        quests.CompleteQuests(QuestType.side_kill_enemy);
        Assert.True(quests.IsCompleted("SQ2001"));

        TakeRankRewards();
        int silver = Game.GetPlayerStats().GetSilver();
        Engine.Run(1f);
        Assert.True(Engine.Tap("takeButton"));
        Engine.Run(1f);
        Assert.Equal(silver + 100, Game.GetPlayerStats().GetSilver());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Takes the rewards of the achievement ranks that opened, as the player does in a hallway.
    /// </summary>
    private static void TakeRankRewards()
    {
        Engine.Run(3f);
        while (Engine.Tap("getRewardButton"))
            Engine.Run(1f);
    }

    [Fact]
    public void GameCounterOpensAnAchievementRankAndItsRewardIsTaken()
    {
        NewProcess.StartNamedGame();
        ObjectUtils.LoadLevel(Veltafen.DataResources.Res.GetLocationManager().GetScene(2));
        TakeRankRewards();
        int tools = Game.GetInventoryManager().GetToolManager().GetItemCount("T001");
        Assert.False(Game.GetAchievmentManager().IsRankOpened("A0003", 1));

        Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_E0001");
        Assert.True(Game.GetAchievmentManager().IsRankOpened("A0003", 1));

        TakeRankRewards();
        Assert.Equal(tools + 1, Game.GetInventoryManager().GetToolManager().GetItemCount("T001"));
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
