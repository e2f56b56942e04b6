/*
 * Two tests of the bank. The first opens the local bank through the add-silver button, buys gold
 * for silver, then taps an item that costs more than the silver left and expects an info dialog
 * and unchanged silver. The second starts a game while the culture writes decimals with a comma
 * and checks that an offer's real price still reads as 4.99. It then buys a small gold pack and
 * that offer, each after a paid answer is set, and expects the pack's gold, five more T002 tools
 * and no wait plank left.
 */
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.PlayerAPI;
using Xunit;

public class BankTests
{
    [Fact]
    public void LocalBankSellsGoldForSilverAndRefusesWhatTheSilverDoesNotCover()
    {
        NewProcess.StartNamedGame();
        PlayerStats stats = Game.GetPlayerStats();
        int gold = stats.GetGold();
        int silver = stats.GetSilver();
        Assert.True(Engine.Tap("addSilver"));
        Engine.Run(2f);
        Assert.True(UnityPlayer.Tap("BankNoNetwork(Clone)/gold1/buyButton"));
        Engine.Run(1f);
        Assert.True(stats.GetGold() > gold);
        Assert.True(stats.GetSilver() < silver);

        // The last element costs more silver than is left: "not enough money", and nothing changes.
        silver = stats.GetSilver();
        Assert.True(UnityPlayer.Tap("BankNoNetwork(Clone)/item3/buyButton"));
        Engine.Run(1f);
        Assert.True(Game.GetWindowState().ExistWindow("INFO_ICON_DIALOG"));
        Assert.Equal(silver, stats.GetSilver());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidPurchasesGrantThePackGoldAndTheOfferItems()
    {
        // The data is read on a device whose language writes decimals with a comma.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        NewProcess.StartGame();
        // The culture is restored before any assertion, so only the data read during the start
        // runs under de-DE.
        System.Globalization.CultureInfo.CurrentCulture = culture;
        Assert.Equal(4.99f, Res.GetOfferPacksManager().GetBankOffer("BPACK02").GetRealPrice());
        IBankProductData pack = Res.GetBankProductDataManager().GetProducts().First(p => p.GetMoneyType() == MoneyType.gold && p.GetPackType() == MoneyPackType.small);
        int gold = Game.GetPlayerStats().GetGold();
        int tools = Game.GetInventoryManager().GetToolManager().GetItemCount("T002");

        BillingService.AnswerPaidForTest();
        IAManager.GetSingleton().PurchaseProduct(pack);
        BillingService.AnswerPaidForTest();
        IAManager.GetSingleton().PurchaseProduct(Res.GetOfferPacksManager().GetBankOffer("BPACK02"));
        Engine.Run(0.5f);

        Assert.Equal(gold + pack.GetTotalCount(), Game.GetPlayerStats().GetGold());
        Assert.Equal(tools + 5, Game.GetInventoryManager().GetToolManager().GetItemCount("T002"));
        // No BankWaitPlank may remain once both purchases have been answered.
        Assert.Empty(Object.FindObjectsOfType<BankWaitPlank>());
    }
}
