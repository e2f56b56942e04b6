/*
 * Plays the alchemy window through the UI on a named game that holds three of each of four
 * ingredients: two combines, with a move to the next formula between them. It then checks the two
 * bonus items made, the ingredients left, that input is unlocked and that the engine logged no
 * error.
 */
using UnityEngine;
using Xunit;

public class AlchemyTests
{
    [Fact]
    public void TwoFormulasAreCombinedEachTakingItsIngredients()
    {
        NewProcess.StartNamedGame();
        Veltafen.PlayerAPI.InventoryManager ingredients = Game.GetInventoryManager().GetIngredientManager();
        foreach (string id in new[] { "I0001", "I0002", "I0003", "I0004" })
            ingredients.AddItem(id, 3);
        Assert.True(Engine.Tap("HudAlchemy"));
        Engine.Run(1f);

        Assert.True(Engine.Tap("combineButton"));
        Engine.Run(8f);
        Assert.True(Engine.Tap("nextButton"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("combineButton"));
        Engine.Run(8f);

        // BON001 takes one of each, BON002 one of each but two of I0002.
        Assert.Equal(1, Game.GetInventoryManager().GetBonusManager().GetItemCount("BON001"));
        Assert.Equal(1, Game.GetInventoryManager().GetBonusManager().GetItemCount("BON002"));
        // I0002 starts at 3 and loses 1 to BON001 and 2 to BON002, leaving 0; I0001 below loses
        // one to each, so 3 − 2 = 1.
        Assert.Equal(0, ingredients.GetItemCount("I0002"));
        Assert.Equal(1, ingredients.GetItemCount("I0001"));
        Assert.False(Game.GetGameState().IsInputLocked());
        Assert.Empty(Engine.Errors);
    }
}
