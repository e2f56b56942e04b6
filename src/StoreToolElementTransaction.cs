/*
 * Opens the store buy/use dialog for a tool and hands it a buy action, so nothing is charged until
 * that action runs. The action checks the balance in the tool's currency; if it covers the price
 * it deducts it, adds one tool to the tool inventory, reports the purchase and raises the
 * store-items and tools counters, and otherwise it opens the bank.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class StoreToolElementTransaction : ITransaction<IStoreElementData>
{
    public void Transaction(IStoreElementData product)
    {
        Action approveAction = null;
        approveAction = () =>
        {
            if (product.GetMoneyType() == MoneyType.silver)
            {
                if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
                {
                    Game.GetPlayerStats().AddSilver(-product.GetPrice());
                    Game.GetInventoryManager().GetToolManager().AddItem(product.GetId(), 1);
                    // Silver goes in the second SendPurchase argument and gold, in the branch
                    // below, in the third.
                    Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId(), product.GetPrice(), 0);
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS");
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_TOOLS_ITEMS");

                    // The currency name passed to the report is the MoneyType's own ToString text.
                    Singleton<XCODE>.GetSingleton().SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
                }
                else
                {
                    Bank.ShowBank();
                }
            }
            else if (product.GetMoneyType() == MoneyType.gold)
            {
                if (Game.GetPlayerStats().GetGold() >= product.GetPrice())
                {
                    Game.GetPlayerStats().AddGold(-product.GetPrice());
                    Game.GetInventoryManager().GetToolManager().AddItem(product.GetId(), 1);

                    Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId(), 0, product.GetPrice());
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS");
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_TOOLS_ITEMS");

                    Singleton<XCODE>.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
                }
                else
                {
                    Bank.ShowBank();
                }
            }
        };

        StoreBuyUseDialog.StoreBuyUseDialogData initData = new StoreBuyUseDialog.StoreBuyUseDialogData()
        {
            Element = product,
            BuyAction = approveAction,
        };

        // When a STORE_BUY_USE_DIALOG window is already registered, the call returns without a
        // dialog and the buy action is dropped.
        if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
        {
            StoreBuyUseDialog.Create(initData);
        }
    }

}
