/*
 * Bank window variant for store products. It initializes its silver, gold and offer views and
 * wires the close button. When shown, it places the discount sticks and bonus signs according to
 * the discount and bank-bonus controllers. Hidden decorations are pushed back to z 100 rather than
 * disabled. Its IPanel methods forward to the base Show and Hide, and destruction unloads the bank
 * prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

public class NetBank : Bank, IPanel, IHudPanel<List<IBankProductData>>
{
    #region Inspector Variables

    public UIButton closeButton;

    //Product View
    [SerializeField]
    private BankProductView[] silverViews;
    [SerializeField]
    private BankProductView[] goldViews;

    //Offer View
    [SerializeField]
    private BankOfferView[] offerViews;

    public GameObject[] bankSticks;
    public GameObject headStick;

    public GameObject[] bankBonusSigns;

    #endregion

    /// <summary>
    /// initData is ignored; each view loads its own product by id.
    /// </summary>
    public override void Init(List<IBankProductData> initData)
    {
        foreach (BankProductView view in silverViews)
        {
            view.Init();
        }

        foreach (BankProductView view in goldViews)
        {
            view.Init();
        }

        foreach (BankOfferView view in offerViews)
        {
            view.Init();
        }

        closeButton.SetValueChangedDelegate((IUIObject btn) =>
        {
            Hide(null);
            return;
        });
    }

    /// <summary>
    /// Runs from Bank.Show before the bring-in transition, so the decorations are already placed
    /// when the panel animates in.
    /// </summary>
    protected override void ShowAddedModule()
    {
        // Show bank sticks if discount is valid
        if (Singleton<DiscountController>.GetSingleton(false).DiscountIsValid())
        {
            ShowSticks();
        }
        else
        {
            HideSticks();
        }

        // Show bank bonus signs if bonus is valid
        if (Singleton<BankBonusController>.GetSingleton(false).BankBonusIsValid())
        {
            ShowBankBonusSigns();
        }
        else
        {
            HideBankBonusSigns();
        }
    }

    private void OnDestroy()
    {
        closeButton = null;
        silverViews = null;
        offerViews = null;
        bankSticks = null;
        headStick = null;

        // When the bank is closed through Hide, the overlay is destroyed before this object is, so
        // clearing dark here only drops the reference.
        dark = null;

        PrefabsHolder.UnloadBankPrefab();
    }

    #region Bank Stick

    private void ShowSticks()
    {
        // Does nothing unless there is at least one stick and a head stick. Shown sticks sit at z
        // -0.35, and the head stick sits at y 460, z -0.8.
        if (bankSticks.Length != 0 && headStick != null)
        {
            foreach (GameObject stick in bankSticks)
            {
                stick.transform.localPosition = new Vector3(119, 0, -0.35f);
            }

            headStick.transform.localPosition = new Vector3(0, 460, -0.8f);
        }
    }

    private void HideSticks()
    {
        if (bankSticks.Length != 0 && headStick != null)
        {
            foreach (GameObject stick in bankSticks)
            {
                // Hiding moves each stick to z 100 and the head stick to y 452, z 100; the x
                // positions stay the same.
                stick.transform.localPosition = new Vector3(119, 0, 100);
            }

            headStick.transform.localPosition = new Vector3(0, 452, 100);
        }
    }

    private void ShowBankBonusSigns()
    {
        if (bankBonusSigns.Length != 0)
        {
            foreach (GameObject sign in bankBonusSigns)
            {
                // Signs sit at z -0.35 when shown and at z 100 when hidden, with the same x and y.
                sign.transform.localPosition = new Vector3(107, 4, -0.35f);
            }
        }
    }

    private void HideBankBonusSigns()
    {
        if (bankBonusSigns.Length != 0)
        {
            foreach (GameObject sign in bankBonusSigns)
            {
                sign.transform.localPosition = new Vector3(107, 4, 100);
            }
        }
    }

    #endregion

    #region IPanel

    void IPanel.Show(System.Action completeAction)
    {
        Show(completeAction);
    }

    void IPanel.Hide(System.Action<object> completeAction)
    {
        Hide(completeAction);
    }

    #endregion
}
