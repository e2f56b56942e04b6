/*
 * Checks shop purchases in the test's own game instance, then checks saved slider volumes and
 * console commands through separate host processes.
 */
using UnityEngine;
using Xunit;

public class ReachTests
{
    [Fact]
    public void TwoItemsOfOneShopPageAreBoughtByTheirPathsAndEachPageShowsItsPricesCurrency()
    {
        NewProcess.StartNamedGame();
        // Counts and silver are read before buying, so the checks below compare differences rather
        // than fixed totals.
        int magnifiers = Game.GetInventoryManager().GetToolManager().GetItemCount("T001");
        int dynamites = Game.GetInventoryManager().GetToolManager().GetItemCount("T002");
        int silver = Game.GetPlayerStats().GetSilver();
        Assert.True(UnityPlayer.Tap("HudStore"));
        Engine.Run(1f);

        // Each of the two views is bought through its dialog, and the dialog is closed before the
        // next view is bought.
        foreach (string view in new[] { "view0", "view1" })
        {
            Assert.True(UnityPlayer.Tap("Shop(Clone)/toolsStorePanel/list/ToolPage(Clone)/" + view + "/buyButton"));
            Engine.Run(1f);
            Assert.True(UnityPlayer.Tap("StoreBuyUseDialog(Clone)/buyButton"));
            Engine.Run(1f);
            Assert.True(UnityPlayer.Tap("StoreBuyUseDialog(Clone)/closeButton"));
            Engine.Run(1f);
        }

        Assert.Equal(magnifiers + 1, Game.GetInventoryManager().GetToolManager().GetItemCount("T001"));
        Assert.Equal(dynamites + 1, Game.GetInventoryManager().GetToolManager().GetItemCount("T002"));
        // Together the two purchases must cost 150 silver, and each must add one item of its own.
        Assert.Equal(silver - 150, Game.GetPlayerStats().GetSilver());

        // Each page shows the currency of an item's price beside it.
        foreach (var (tab, item, money) in new[] { ("bonusesTab", "BON001", "silver"), ("foodTab", "F0001", "silver"), ("otherTab", "W001", "silver"), ("otherTab", "CHSC0001", "gold") })
        {
            Assert.True(UnityPlayer.Tap(tab));
            Engine.Run(1f);
            var screen = new System.IO.StringWriter();
            UnityPlayer.PrintScreen(screen);
            // The two picture names must follow each other in the screen dump, which ties the
            // currency sprite of the price to that item.
            Assert.Matches("viewSprite picture " + item + "\\s+moneySprite picture " + money + "_new", screen.ToString());
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VolumesSetOnTheSlidersAreReadBackAfterARestart()
    {
        var host = new HostProcess();
        host.PlayFirstStart("save", "tap settingsButton", "wait 1", "slide soundsSlider 0.2", "slide musicSlider 0.7", "tap closeButton", "wait 1", "tap Map", "wait 2");

        // Play reuses the folder "save" from the first start, so this second start reads what the
        // first one stored.
        string second = host.Play("tap settingsButton", "wait 1", "screen");

        Assert.Contains("soundsSlider [slider 0.2]", second);
        Assert.Contains("musicSlider [slider 0.7]", second);
    }

    [Fact]
    public void TypedConsoleCommandsAddGoldAndSilver()
    {
        var host = new HostProcess("cheats=\"false\"", "cheats=\"true\"");
        string output = host.PlayFirstStart("save", "screen", "tap Open", "type gold 50", "tap Run", "type silver 300", "tap Run", "type help", "tap Run", "wait 2", "screen");

        Assert.Contains("\"Level Up\"", output);
        // The gold and silver checks are totals after the first start and the typed additions of
        // 50 and 300.
        Assert.Contains("playerGold \"150\"", output);
        Assert.Contains("playerSilver \"2300\"", output);
        Assert.Contains("\"gold [count]: add to player [count] gold\"", output);
        Assert.DoesNotContain("Exception", output);
    }
}
