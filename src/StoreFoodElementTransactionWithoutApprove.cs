/*
 * Buys one food item at once, with no dialog. If the balance in the item's currency covers the
 * price, it deducts the price, adds the item to the food inventory, reports the purchase and
 * raises two game counters; otherwise it opens the bank. It has no F0001 step, and a money type
 * other than silver or gold does nothing.
 */
using Veltafen.DataResources;

public class StoreFoodElementTransactionWithoutApprove : ITransaction<IStoreElementData>
{
    public void Transaction(IStoreElementData product)
    {
       
        if (product.GetMoneyType() == MoneyType.silver)
        {
            // An equal balance passes: with 20 silver, a price of 20 leaves 0.
            if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
            {
                Game.GetPlayerStats().AddSilver(-product.GetPrice());

                Game.GetInventoryManager().GetFoodManager().AddItem(product.GetId(), 1);
                // The silver price sits in the second SendPurchase argument; gold, below, uses the
                // third.
                Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId(), product.GetPrice(), 0);
                
                Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS");
                Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_FOODS");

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

                Game.GetInventoryManager().GetFoodManager().AddItem(product.GetId(), 1);

                Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId(), 0, product.GetPrice());
                Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS");
                Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_FOODS");

                Singleton<XCODE>.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
            }
            else
            {
                Bank.ShowBank();
            }
        }
    }

}
