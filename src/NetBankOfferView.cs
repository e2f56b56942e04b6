/*
 * Offer view backed by an OfferPack from the offer packs manager. It shows the name, the real
 * price, a higher old price and one line per element, and it sends purchases to IAManager.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

public class NetBankOfferView : BankOfferView
{
    [SerializeField]
    private string offerId;

    [SerializeField]
    private SpriteText offerNameText;

    [SerializeField]
    private UIButton buyButton;
    [SerializeField]
    private SpriteText[] offerElementsTexts;

    [SerializeField]
    private SpriteText oldPriceText;

    private OfferPack data;

    public override void Init()
    {
        OfferPack od = Res.GetOfferPacksManager().GetBankOffer(offerId);

        data = od;

        offerNameText.Text = data.GetName();
        buyButton.SetValueChangedDelegate(OnBuyButton);
        // The old price adds half the price's whole part, truncated, to the real price: 4.99 goes
        // 4 → 2 → 6.99, and 9.99 goes 9 → 4 → 13.99.
        float oldPrice = ((int)((0.5f) * (int)data.GetRealPrice())) + data.GetRealPrice();
        buyButton.Text = string.Format("${0,-5:0.00}", data.GetRealPrice());
        oldPriceText.Text = string.Format("${0,-5:0.00}", oldPrice);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }

        var elements = od.GetOfferElements();

        // The loop runs to the smaller of the label count and the element count.
        for (int i = 0; i < Math.Min(offerElementsTexts.Length, elements.Count); i++)
        {
            offerElementsTexts[i].Text = elements[i].GetCount() + " " + elements[i].GetData().GetName();
        }
    }

    protected override void OnBuyButton(IUIObject btn)
    {
        // The purchase request is made only on the Android player.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Offer Pack : " + data.GetName());
            Debug.Log("Apple ID : " + data.GetAppStoreId());

            Singleton<IAManager>.GetSingleton(false).PurchaseProduct(data);
        }
    }
}
