/*
 * Enemies and patients show up by chance, so the tests repeat map trips or room 9 searches up to a
 * bound, and the random seed that NewProcess.Begin fixes makes these runs repeat. KillTappedEnemy
 * is shared by the enemy and patient tests: it buys the weapon when needed, takes the reward and
 * closes what opened. The mini-story test follows the stage of MS001 from level 7 through its
 * symbol and a search. The discount test runs inside NewProcess.WithServer.
 */
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

/// <summary>What the hallways bring: enemies, patients, the mini-story, the discount.</summary>
public class WorldTests
{
    [Fact]
    public void EnemyInAHallwayIsKilledWithABoughtWeaponAndItsRewardTaken()
    {
        NewProcess.StartNamedGame();
        // Hallways 1 and 2 alternate until an enemy can be tapped or 30 trips have passed, and
        // each trip closes its windows; the panel check below fails if no enemy was found.
        for (int i = 0; i < 30 && !UnityPlayer.Tap("Enemy(Clone)"); i++)
            NewProcess.GoByTheMap(i % 2 == 0 ? "Hallway1" : "Hallway2");
        Engine.Run(1f);
        Assert.True(Game.GetWindowState().ExistWindow("KILL_ENEMY_PANEL"));
        // ExistEnemy is asked about the current scene id, both here and after the kill.
        Assert.True(Singleton<EnemyManager>.GetSingleton().ExistEnemy(SceneManager.GetSingleton().GetSceneId()));

        int exp = Game.GetPlayerStats().GetExp();
        int magnifiers = Game.GetInventoryManager().GetToolManager().GetItemCount("T001");
        // The player starts without W001, so the kill has to go through buying the weapon.
        Assert.False(Game.GetInventoryManager().GetOtherManager().HasItem("W001"));
        Assert.True(KillTappedEnemy());

        Assert.True(Game.GetPlayerStats().GetExp() > exp);
        Assert.False(Singleton<EnemyManager>.GetSingleton().ExistEnemy(SceneManager.GetSingleton().GetSceneId()));

        // The kill opens the first rank of "Kill enemies", whose reward (a magnifier) was taken.
        Assert.True(Game.GetAchievmentManager().IsRankOpened("A0002", 1));
        Assert.True(Game.GetInventoryManager().GetToolManager().GetItemCount("T001") > magnifiers);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Uses the weapon against the tapped enemy (buying it first, if the player has none) and takes the reward;
    /// false where no enemy panel opened.
    /// </summary>
    private static bool KillTappedEnemy()
    {
        Engine.Run(2f);
        if (!Engine.Tap("buyAndUseButton"))
            return false;
        Engine.Run(2f);
        // The buy confirm appears only when the weapon must be bought, and its longer run lets the
        // purchase and the kill finish.
        if (UnityPlayer.Tap("ConfirmDialog/buyButton"))
            Engine.Run(4f);
        // The result is whether the reward could be taken, and CloseWindows runs either way, so
        // the caller is left in a hallway with no panels.
        bool taken = Engine.Tap("takeButton");
        Engine.Run(2f);
        NewProcess.CloseWindows();
        return taken;
    }

    [Fact]
    public void PatientAfterASearchIsHelpedAndItsRewardTaken()
    {
        NewProcess.StartNamedGame();
        // Room 9 is searched up to 20 times until a patient can be tapped. An enemy met on the way
        // is killed, and 50 health is added so that the next entry can be paid.
        for (int i = 0; i < 20 && !UnityPlayer.Tap("Patient(Clone)"); i++)
        {
            NewProcess.SearchRoom9();
            if (UnityPlayer.Tap("Enemy(Clone)"))
                KillTappedEnemy();
            Game.GetPlayerStats().AddHealth(50);
        }
        Engine.Run(2f);
        Assert.True(Game.GetWindowState().ExistWindow("PATIENT_REWARD_PANEL"));

        int silver = Game.GetPlayerStats().GetSilver();
        Assert.True(Engine.Tap("takeButton"));
        Engine.Run(2f);
        Assert.True(Game.GetPlayerStats().GetSilver() > silver);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MiniStoryStartsAtLevelSevenWithItsThoughtsAndItsJournalRecords()
    {
        NewProcess.StartNamedGame();
        Game.GetPlayerStats().AddExp(Res.GetGamePlayResourceManager().GetExpForLevel(7));
        NewProcess.CloseWindows();
        // ArriveByTheMap leaves the thoughts panel open, so its text can be read before
        // CloseWindows.
        NewProcess.ArriveByTheMap("Hallway2");
        Assert.NotEqual("", GameObject.Find("MSPlayerMindPanel(Clone)").GetComponentInChildren<SpriteText>().Text);
        NewProcess.CloseWindows();
        Assert.Equal(1, MSManager.GetSingleton().GetStage("MS001"));

        // The stage goes 1, 2, 4: arrival, then the symbol's tap, then the room 9 search.
        NewProcess.GoByTheMap("Hallway2");
        Assert.True(Engine.Tap("MS001_Symbol"));
        Engine.Run(2f);
        NewProcess.CloseWindows();
        Assert.Equal(2, MSManager.GetSingleton().GetStage("MS001"));

        NewProcess.SearchRoom9();
        Assert.Equal(4, MSManager.GetSingleton().GetStage("MS001"));
        Assert.True(Engine.Tap("HudJournal"));
        Engine.Run(2f);
        Assert.True(Engine.Tap("miniStoryTab"));
        Engine.Run(2f);
        Assert.NotEqual("", Object.FindObjectOfType<MSJournalDetailView>().GetComponentInChildren<SpriteText>().Text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DiscountOfTheServerOpensAtLevelSixAndLeadsToTheBank()
    {
        NewProcess.WithServer(() =>
        {
            NewProcess.StartNamedGame();
            Game.GetPlayerStats().AddExp(Res.GetGamePlayResourceManager().GetExpForLevel(6));
            NewProcess.CloseWindows();
            // The loop closes rank rewards and level-up panels until neither is left, so the
            // discount panel is the window checked.
            NewProcess.ArriveByTheMap("Hallway2");
            while (Engine.Tap("getRewardButton") || UnityPlayer.Tap("LevelUpPanel/closeButton"))
                Engine.Run(1f);
            Engine.Run(2f);
            Assert.True(Game.GetWindowState().ExistWindow("DISCOUNT_PANEL"));

            Assert.True(Engine.Tap("getNowButton"));
            Engine.Run(2f);
            Assert.True(Game.GetWindowState().ExistWindow("BANK_PANEL"));
            Assert.Empty(Engine.Errors);
        });
    }
}
