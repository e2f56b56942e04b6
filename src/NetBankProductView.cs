/*
 * Product view for one bank product from the bank product data manager. It shows the count, bonus
 * and price. On press it checks connectivity before requesting an in-app purchase through
 * IAManager.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Bank/Product View")]
public class NetBankProductView : BankProductView
{
    [SerializeField]
    private string productId;

    [SerializeField]
    private SpriteText countText;
    [SerializeField]
    private SpriteText additionCountText;

    [SerializeField]
    private UIButton buyButton;

    private BankProductData data;

    public override void Init()
    {
        // Because this is a direct cast, an entry of another type throws an exception here instead
        // of leaving the view blank.
        BankProductData bpd = (BankProductData)Res.GetBankProductDataManager().GetDataById(productId);

        data = bpd;

        countText.Text = data.GetBaseCount().ToString();

        if (data.GetAddition() == 0)
        {
            additionCountText.Text = string.Empty;
        }
        else
        {
            additionCountText.Text = " + " + data.GetAddition();
        }

        // The price is shown one cent below the real price, left-aligned in five characters, so
        // 0.99 becomes "$0.98 ".
        buyButton.Text = string.Format("${0,-5:0.00}", data.GetRealPrice() - 0.01f);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }

        buyButton.SetValueChangedDelegate(OnBuyButton);
    }

    protected override void OnBuyButton(IUIObject btn)
    {
        Debug.Log("Bank Product View : On Buy Button : Buy button was pressed");

        int transactionSucsess = 0;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("BankProductView : OnBankBuyButton (iOS)");
            Debug.Log("BankProductView : Internet Reachable :" + XCODE.GetSingleton(false).IsInternetReachable());

            // Without a connection, the HUD shows an error and the press ends here.
            if (!XCODE.GetSingleton(false).IsInternetReachable())
            {
                HUDPanel.GetSingleton(false).ShowInternetConnectionError();
                return;
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("BankProductView : OnBankBuyButton (Android)");
            Debug.Log("BankProductView : Internet Reachable : " + XCODE.GetSingleton(false).IsInternetReachable());

            if (!XCODE.GetSingleton(false).IsInternetReachable())
            {
                HUDPanel.GetSingleton(false).ShowInternetConnectionError();
                return;
            }

            // On Android the purchase request is sent only after the connection check passes.
            IAManager.GetSingleton(false).PurchaseProduct(data);
        }
    }
}
