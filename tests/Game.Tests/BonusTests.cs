/*
 * On a named game, closing the daily bonus panel must raise silver. The hourly bonus's last date
 * is then saved two hours back and the game restarted on the same data folder, and taking that
 * bonus must raise silver again.
 */
using UnityEngine;
using Xunit;

public class BonusTests
{
    [Fact]
    public void DailyBonusOfTheFirstDayAndTheHourlySilverAreTaken()
    {
        NewProcess.StartNamedGame();
        int silver = Game.GetPlayerStats().GetSilver();
        Engine.Run(35f);
        Assert.True(UnityPlayer.Tap("DailyBonusPanel(Clone)/closeButton"));
        Engine.Run(2f);
        Assert.True(Game.GetPlayerStats().GetSilver() > silver);

        // The player comes back two hours after the hourly bonus's last tick: its silver is ready.
        SaveManager.SetString("HOUR_BONUS_LAST_DATE", System.DateTime.Now.AddHours(-2).ToString(), true);
        NewProcess.Restart(Application.persistentDataPath);
        silver = Game.GetPlayerStats().GetSilver();
        Assert.True(Engine.Tap("silverBonusButton"));
        Engine.Run(1f);
        Assert.True(Engine.Tap("takeButton"));
        Engine.Run(2f);
        Assert.True(Game.GetPlayerStats().GetSilver() > silver);
        Assert.Empty(Engine.Errors);
    }
}
