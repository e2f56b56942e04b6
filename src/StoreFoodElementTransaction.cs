/*
 * Opens the store buy/use dialog for a food item and hands it a buy action; nothing is charged
 * until that action runs. The action checks the balance in the item's currency, and if it covers
 * the price deducts it, adds one item to the food inventory, reports the purchase, raises two game
 * counters and, for F0001, notifies the MQ0008 controller; short of funds it opens the bank. A
 * money type other than silver or gold does nothing.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class StoreFoodElementTransaction : ITransaction<IStoreElementData>
{

    public void Transaction(IStoreElementData product)
    {
        Action temp = () =>
        {
            if (product.GetMoneyType() == MoneyType.silver)
            {
                // Funds are checked when the buy action runs, not when the dialog is created, so
                // the balance at purchase time decides.
                if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
                {
                    Game.GetPlayerStats().AddSilver(-product.GetPrice());
                    Game.GetInventoryManager().GetFoodManager().AddItem(product.GetId(), 1);
                    // For silver the price goes in the second SendPurchase argument; the gold
                    // branch puts it in the third.
                    Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId(), product.GetPrice(), 0);
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS");
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_FOODS");
    
                    Singleton<XCODE>.GetSingleton().SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());

                    if (product.GetId() == "F0001")
                    {
                        Game.GetManualManager().GetMQ0008Controller().BuyF0001();
                    }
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
                    Game.GetInventoryManager().GetFoodManager().AddItem(product.GetId(), 1);

                    Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId(), 0, product.GetPrice());
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS");
                    Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_FOODS");

                    Singleton<XCODE>.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());

                    if (product.GetId() == "F0001")
                    {
                        Game.GetManualManager().GetMQ0008Controller().BuyF0001();
                    }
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
            BuyAction = temp,
        };

        // Skips creating the dialog when a STORE_BUY_USE_DIALOG window is already registered, so
        // repeated taps open only one dialog.
        if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
        {
            StoreBuyUseDialog.Create(initData);
        }
    }

}
