/*
 * Outside the iPhone player, credits a bought silver pack to the player and reports the payment to
 * the stats service.
 */
using UnityEngine;
using Veltafen.DataResources;

public class SilverBankTransaction : BankTransaction
{
    public override void Transaction(IBaseMoneyProductData product)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            // The credited amount, doubled or not, is what gets reported; the false flag marks the
            // payment as silver.
            int silverCount = 0;

            // While the network manager reports a stock, the pack's total count is doubled, so 500
            // becomes 1000 silver.
            if (Singleton<NetworkManager>.GetSingleton(false).IsStockEnabled())
            {
                silverCount = product.GetTotalCount() * 2;
                Game.GetPlayerStats().AddSilver(silverCount, false);
            }
            else
            {
                silverCount = product.GetTotalCount();
                Debug.Log("NODD " + silverCount);
                Game.GetPlayerStats().AddSilver(silverCount, false);
            }

            // Send stats
            Singleton<StatsManager>.GetSingleton(false).SendPayments(product.GetId(), silverCount, false);
        }
    }
}
