/*
 * Bank window variant built from local store views. It initializes every dollar, collection and
 * offer view, shows the player's gold and silver, and closes itself through the close button. Its
 * IPanel methods forward to the base Show and Hide, and destroying it unloads the bank prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
public class LocalBank : Bank, IPanel, IHudPanel<List<IBankProductData>>
{
    #region Inspector Variables

    public UIButton closeButton;

    #endregion

    #region Bindings

    [SerializeField]
    private SpriteText dollarCount;
    [SerializeField]
    private SpriteText silverCount;

    //Product View
    [SerializeField]
    private BankView[] dollarViews;

    //Item View
    [SerializeField]
    private BankView[] collectionViews;

    //Offer View
    [SerializeField]
    private BankView[] offerViews;

    #endregion

    public GameObject headStick;

    /// <summary>
    /// initData is not read; each view loads its own item in its own Init.
    /// </summary>
    public override void Init(List<IBankProductData> initData)
    {
        foreach (BankView view in dollarViews)
        {
            view.Init();
        }

        foreach (BankView view in collectionViews)
        {
            view.Init();
        }

        foreach (BankView view in offerViews)
        {
            view.Init();
        }

        // The dollarCount label shows gold. Both labels are written only here and in RefreshCoins,
        // so after Init they change only when RefreshCoins is called.
        dollarCount.Text = Game.GetPlayerStats().GetGold().ToString();
        silverCount.Text = Game.GetPlayerStats().GetSilver().ToString();

        closeButton.SetValueChangedDelegate((IUIObject btn) =>
        {
            Hide(null);
            return;
        });
    }

    protected override void ShowAddedModule()
    {

    }

    public void RefreshCoins()
    {
        dollarCount.Text = Game.GetPlayerStats().GetGold().ToString();
        silverCount.Text = Game.GetPlayerStats().GetSilver().ToString();
    }

    private void OnDestroy()
    {
        closeButton = null;
        offerViews = null;

        PrefabsHolder.UnloadBankPrefab();
    }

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
