/*
 * Store view for one offer pack, looked up by id in GameStoreManager. It shows the offer name, the
 * price and one line per contained element. It buys the pack through the store manager when the
 * player's silver exceeds the price.
 */
using UnityEngine;
using System;

public class LocalBankOfferView : BankView
{
    [SerializeField]
    private string id;

    [SerializeField]
    private SpriteText offerNameText;

    [SerializeField]
    private UIButton buyButton;
    [SerializeField]
    private SpriteText[] offerElementsTexts;

    private OfferPackStoreItem data;

    public override void Init()
    {
        data = Singleton<GameStoreManager>.GetSingleton(false).GetDataById(id) as OfferPackStoreItem;

        // A missing or differently typed item leaves the view untouched and the button unwired.
        if (data == null)
        {
            Debug.Log("Error id = " + id);
            return;
        }

        offerNameText.Text = data.GetName();
        buyButton.SetValueChangedDelegate(OnBuyButton);        
        buyButton.Text = data.GetRealPrice().ToString();

        var elements = data.GetOfferElements();

        // Fills only as many labels as both arrays allow. With 3 labels and 5 elements, elements 4
        // and 5 are not shown; with 5 labels and 3 elements, the last two labels keep their old
        // text.
        for (int i = 0; i < Math.Min(offerElementsTexts.Length, elements.Count); i++)
        {
            offerElementsTexts[i].Text = elements[i].GetCount() + " " + elements[i].GetData().GetName();
        }
    }

    protected override void OnBuyButton(IUIObject btn)
    {
        int silverCount = Game.GetPlayerStats().GetSilver();

        if (data.GetRealPrice() < silverCount)
        {
            Singleton<GameStoreManager>.GetSingleton(false).PurchaseItem(data);
        }
        else
        {
            // Show info icon dialog
            Texture2D icon = Resources.Load<Texture2D>("Textures/tutorial_icon");
            var d = new InfoIconDialog.Data
            {
                Title = Veltafen.DataResources.Localization.GetText("Loc_NoMoneyDialog_Title"),
                Text = Veltafen.DataResources.Localization.GetText("Loc_NoMoneyDialog_Message"),
                Icon = icon
            };

            InfoIconDialog.Create(d);
        }
    }
}
