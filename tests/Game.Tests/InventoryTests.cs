/*
 * Plays the inventory through its HUD button as a player would, in a game prepared by
 * NewProcess.StartNamedGame, and reads the counts in the inventory managers between taps. Each tap
 * is followed by Engine.Run so that windows open and their effects land before anything is read.
 * The second test lowers health directly through the player stats so the low-health notifier
 * appears, then follows it to the foods page.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
    [Fact]
    public void BonusBoughtFromItsViewIsUsedAndFoodIsEatenOnlyWithoutFullHealth()
    {
        NewProcess.StartNamedGame();
        Assert.True(Engine.Tap("HudInventory"));
        Engine.Run(2f);
        Assert.True(UnityPlayer.Tap("Inventory(Clone)/bonusPanel/list/BonusPage(Clone)[1]/view0/buyButton"));
        Engine.Run(1f);
        Assert.True(UnityPlayer.Tap("StoreBuyUseDialog(Clone)/buyButton"));
        Engine.Run(1f);
        Assert.Equal(1, Game.GetInventoryManager().GetBonusManager().GetItemCount("BON001"));
        // The buy dialog stays open after the purchase, so its use button can be tapped next
        // without opening the bonus view again.
        Assert.True(UnityPlayer.Tap("StoreBuyUseDialog(Clone)/useButton"));
        Engine.Run(1f);
        Assert.Equal(0, Game.GetInventoryManager().GetBonusManager().GetItemCount("BON001"));
        Assert.True(Game.GetActiveBonusManager().HasActiveBonus("BON001"));

        var foods = Game.GetInventoryManager().GetFoodManager();
        int teas = foods.GetItemCount("F0001");
        string tea = "Inventory(Clone)/foodsPanel/list/FoodPage(Clone)/view0/useButton";
        Assert.True(Engine.Tap("foodsTab"));
        Engine.Run(1f);
        Assert.True(UnityPlayer.Tap(tea));
        Engine.Run(1f);
        // Health is untouched since the start, so tapping use only opens a message box, and the
        // count read before stays the same.
        Assert.True(Game.GetWindowState().ExistWindow("MESSAGEBOX_PANEL"));
        Assert.Equal(teas, foods.GetItemCount("F0001"));

        Assert.True(Engine.Tap("positiveButton"));
        Engine.Run(1f);
        // Health is lowered by 20 so the next use is allowed, and the value read after the drop is
        // the baseline for the rise checked at the end.
        Game.GetPlayerStats().AddHealth(-20);
        int health = Game.GetPlayerStats().GetHealth();
        Assert.True(UnityPlayer.Tap(tea));
        Engine.Run(1f);
        // At less than full health, eating goes through a confirm dialog before one tea is taken
        // from the count.
        Assert.True(UnityPlayer.Tap("ConfirmDialog(Clone)/useButton"));
        Engine.Run(1f);
        Assert.Equal(teas - 1, foods.GetItemCount("F0001"));
        Assert.True(Game.GetPlayerStats().GetHealth() > health);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HealthIconShowsAtLowHealthOnlyAndOpensTheFoods()
    {
        NewProcess.StartNamedGame();
        string icon = "HealthToolsNotifier/healthIcon/btnAction";
        Assert.False(UnityPlayer.Tap(icon));

        Game.GetPlayerStats().AddHealth(-(int)(0.6f * Game.GetPlayerStats().GetMaxHealth()));
        Engine.Run(2f);
        Assert.True(UnityPlayer.Tap(icon));
        Engine.Run(2f);

        Assert.True(Game.GetWindowState().ExistWindow("INVENTORY_PANEL"));
        Assert.NotNull(UnityPlayer.FindByPath("Inventory(Clone)/foodsPanel/list/FoodPage(Clone)/view0/useButton"));
        Assert.Empty(Engine.Errors);
    }
}
