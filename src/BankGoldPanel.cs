/*
 * Panel that fills its bank slots with gold products once, on its first Update rather than on
 * enable.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BankGoldPanel : BankPanel
{
    private bool initialized = false;

    private void OnEnable()
    {
    }

    private void Update()
    {
        if (!initialized)
        {
            initialized = true;
            Init(Res.GetBankProductDataManager().GetProductsOfType(MoneyType.gold));
        }
    }

    public void BankWasShown()
    {

    }
}
