/*
 * Store view for one collection item, looked up by productId in GameStoreManager. It shows the
 * item's icon, description and price. On press it buys through the store manager or, without
 * enough silver, opens the not-enough-money dialog.
 */
using UnityEngine;

public class LocalBankItemView : BankView
{
    [SerializeField]
    private string productId;

    [SerializeField]
    private SpriteText descriptionText;

    [SerializeField]
    private Sprite elementIcon;

    [SerializeField]
    private UIButton buyButton;

    private CollectionStoreItem data;

    public override void Init()
    {
        data = Singleton<GameStoreManager>.GetSingleton(false).GetDataById(productId) as CollectionStoreItem;

        // An unknown id, or an item that is not a collection item, stops here and leaves the
        // button without a handler.
        if (data == null)
        {
            Debug.Log("Error id = " + productId);
            return;
        }

        elementIcon.SetTex(data.GetTexture());

        descriptionText.Text = data.GetDescription();
        buyButton.Text = data.GetRealPrice().ToString();

        buyButton.SetValueChangedDelegate(OnBuyButton);
    }

    protected override void OnBuyButton(IUIObject btn)
    {
        Debug.Log("Bank Product View : On Buy Button : Buy button was pressed");

        int transactionSucsess = 0;

        int silverCount = Game.GetPlayerStats().GetSilver();

        // A purchase needs silver strictly above the price; an equal amount shows the dialog.
        if (data.GetRealPrice() < silverCount)
        {
            Singleton<GameStoreManager>.GetSingleton(false).PurchaseItem(data);
        }
        else
        {
            // Show info icon dialog
            Texture2D icon = Resources.Load<Texture2D>("Textures/tutorial_icon");
            // The title and message come from localization keys; the icon is loaded from Resources
            // on each press.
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
