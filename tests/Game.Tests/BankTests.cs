using System.Linq;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

public class BankTests
{
    [Fact]
    public void PaidPurchasesGrantThePackGoldAndTheOfferItems()
    {
        NewProcess.StartGame();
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
        Assert.Empty(Object.FindObjectsOfType<BankWaitPlank>());
    }
}
