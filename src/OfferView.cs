/*
 * Shows one store offer pack, chosen by the serialized offerId. Init fetches the pack from
 * GameStoreManager, fills in its name, icon and a localized buy label, and wires up the buy
 * button. Pressing the button either purchases through the store manager or opens a no-money
 * dialog.
 */
using Veltafen.DataResources;
using UnityEngine;


public class OfferView : BankView
{
    [SerializeField] private string offerId;
    [SerializeField] private SpriteText offerName;
    [SerializeField] private SpriteBase offerIcon;
    [SerializeField] private UIButton buyOfferButton;

    private OfferPackStoreItem data;

    #region BankView overrides
    public override void Init()
    {
        data = Singleton<GameStoreManager>.GetSingleton().GetDataById(offerId) as OfferPackStoreItem;
        // An unknown id, or an item that is not an OfferPackStoreItem, leaves data null and the
        // button without a delegate.
        if(data == null)
        {
            Debug.Log("Error id = " + offerId);
            return;
        }

        offerName.Text = data.GetName();
        offerIcon.SetTex(data.GetTexture());

        buyOfferButton.SetValueChangedDelegate(OnBuyButton);


        var price = data.GetRealPrice().ToString();
        var s = Localization.GetText("s6_buy_for");
        // The %count% placeholder in the localized template is replaced by the real price.
        var txt = TextUtils.ReplaceVar(s, "%count%", price);

        buyOfferButton.Text = txt;

    }

    protected override void OnBuyButton(IUIObject btn)
    {
        Debug.Log("Bank Product View : On Buy Button : Buy button was pressed");

        var playerGold = Game.GetPlayerStats().GetSilver();
        // A purchase starts only when the price is strictly below the player's silver; an equal or
        // higher price shows the dialog instead.
        if(data.GetRealPrice() < playerGold)
        {
            Singleton<GameStoreManager>.GetSingleton().PurchaseItem(data);
        }
        else
        {
            var iconTexture = Resources.Load<Texture2D>("Textures/tutorial_icon");

            var iconData = new InfoIconDialog.Data
            {
                Title = Localization.GetText("Loc_NoMoneyDialog_Title"),
                Text  = Localization.GetText("Loc_NoMoneyDialog_Message"),
                Icon  = iconTexture
            };

            InfoIconDialog.Create(iconData);
        }
    }
    #endregion
}
