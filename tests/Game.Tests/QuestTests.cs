/*
 * Checks when quests start and finish, driving the quest manager directly and entering rooms
 * through the NewProcess helpers.
 */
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
        // This first run at level 1 shows that the quest is still waiting before the experience is
        // added.
        quests.RunNotStartedQuests();
        Assert.Equal(QuestStatus.not_started, quests.GetQuest("SQ1003").GetState().GetStatus());

        // The experience GetExpForLevel gives for level 2 is added, and CloseWindows clears the
        // level-up and rank panels this opens.
        Game.GetPlayerStats().AddExp(Veltafen.DataResources.Res.GetGamePlayResourceManager().GetExpForLevel(2));
        NewProcess.CloseWindows();
        quests.RunNotStartedQuests();
        // The second call gives the quest manager another chance to start a further side quest,
        // which the check on SQ2001 below must not see.
        quests.RunNotStartedQuests();

        Assert.True(quests.IsRunning("SQ1003"));
        // Two side quests run now, the most that levels 1 to 5 allow, so SQ2001 of the same level waits.
        Assert.Equal(QuestStatus.not_started, quests.GetQuest("SQ2001").GetState().GetStatus());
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
        // Silver is read after the rank rewards are taken, so the quest's own reward of 60 is the
        // only change the take can make.
        int silver = Game.GetPlayerStats().GetSilver();
        Assert.True(Engine.Tap("takeButton"));
        Engine.Run(2f);
        Assert.Equal(silver + 60, Game.GetPlayerStats().GetSilver());
        Assert.Empty(Engine.Errors);
    }
}
