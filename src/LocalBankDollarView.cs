/*
 * Store view for one dollar product, looked up by productId in GameStoreManager. It shows the
 * count, bonus and price. On press it buys the item through the store manager when the player's
 * silver exceeds the price; otherwise it opens a not-enough-money dialog.
 */
using UnityEngine;

[AddComponentMenu("Bank/Product View")]
public class LocalBankDollarView : BankView
{
    [SerializeField]
    private string productId;

    [SerializeField]
    private SpriteText countText;
    [SerializeField]
    private SpriteText additionCountText;

    [SerializeField]
    private UIButton buyButton;

    private DollarStoreItem data;

    public override void Init()
    {
        data = Singleton<GameStoreManager>.GetSingleton(false).GetDataById(productId) as DollarStoreItem;

        // A missing id, or an item of another type, leaves the view blank and the buy button
        // unwired, so OnBuyButton never sees null data.
        if (data == null)
        {
            Debug.Log("Error id = " + productId);
            return;
        }

        countText.Text = data.GetBaseCount().ToString();

        if (data.GetAddition() == 0)
        {
            additionCountText.Text = string.Empty;
        }
        else
        {
            // Example: an addition of 20 shows as " + 20", while zero shows nothing.
            additionCountText.Text = " + " + data.GetAddition();
        }

        buyButton.Text = data.GetRealPrice().ToString();

        buyButton.SetValueChangedDelegate(OnBuyButton);
    }

    protected override void OnBuyButton(IUIObject btn)
    {
        Debug.Log("Bank Product View : On Buy Button : Buy button was pressed");
        
        int transactionSucsess = 0;
                
        int silverCount = Game.GetPlayerStats().GetSilver();

        // The check is strict: a price of 50 with exactly 50 silver opens the dialog instead of
        // buying.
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
