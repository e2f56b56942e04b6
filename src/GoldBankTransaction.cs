/*
 * Outside the iPhone player, credits a bought gold pack to the player and reports the payment to
 * the stats service.
 */
using UnityEngine;
using Veltafen.DataResources;

public class GoldBankTransaction : BankTransaction
{
    public override void Transaction(IBaseMoneyProductData product)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            // The credited amount, doubled or not, is what gets reported; the true flag marks the
            // payment as gold.
            int goldCount = 0;

            // While the network manager reports a stock, the pack's total count is doubled, so 150
            // becomes 300 gold.
            if (Singleton<NetworkManager>.GetSingleton(false).IsStockEnabled())
            {
                goldCount = product.GetTotalCount() * 2;
                Game.GetPlayerStats().AddGold(goldCount, false);
            }
            else
            {
                goldCount = product.GetTotalCount();
                Debug.Log("NODD " + goldCount);
                Game.GetPlayerStats().AddGold(goldCount, false);
            }

            // Send stats
            Singleton<StatsManager>.GetSingleton(false).SendPayments(product.GetId(), goldCount, true);
        }
    }
}
