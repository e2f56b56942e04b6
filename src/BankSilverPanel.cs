/*
 * Panel that fills its bank slots with silver products once, on its first Update, the same way the
 * gold panel does.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BankSilverPanel : BankPanel
{
    private bool initialized = false;

    private void OnEnable()
    {
        if (Bank.GetSingleton(false).IsVisible())
        {
        }
    }

    private void Update()
    {
        if (!initialized)
        {
            initialized = true;
            Init(Res.GetBankProductDataManager().GetProductsOfType(MoneyType.silver));
        }
    }
}
