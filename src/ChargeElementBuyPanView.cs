/*
 * Buy button for one charge collection element. It shows the element's price with a gold or silver
 * icon and, on press, runs a BuyChargeCollectionElementTransaction for the element's data.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Buy Pan")]
public class ChargeElementBuyPanView : MonoBehaviour, IGameObject, IDataView<ChargeElementInfo>
{
    public Controls controls;

    [System.Serializable]
    public class Controls : BaseViewControls<ChargeElementInfo>
    {
        /// <summary>
        /// Created once per Controls and reused for every press, including after the view is reset
        /// and initialized again.
        /// </summary>
        private BuyChargeCollectionElementTransaction transaction = new BuyChargeCollectionElementTransaction();

        public UIButton buyButton;
        public SpriteText priceText;
        public SpriteBase moneySprite;

        public override void Init(ChargeElementInfo data, IGameObject parent)
        {
            base.Init(data, parent);

            buyButton.SetValueChangedDelegate(OnBuy);

            // Shows the raw price, with no formatting or currency sign.
            priceText.Text = data.GetData().GetPrice().ToString();

            // Any money type other than gold falls back to the silver icon.
            if (data.GetData().GetMoneyType() == MoneyType.gold)
            {
                moneySprite.SetTex(TexturesHolder.GetGold2Texture());
            }
            else
            {
                moneySprite.SetTex(TexturesHolder.GetSilverTexture());
            }
        }

        public override void Reset()
        {
            // With the delegate removed, a reset view ignores presses until Init runs again.
            buyButton.SetValueChangedDelegate(null);

            priceText.Text = string.Empty;
            moneySprite.SetTex(TexturesHolder.GetTransparentTexture());
        }

        private void OnBuy(IUIObject btn)
        {
            Debug.Log("COMPLETE TRANSACTION FOR DATA: " + data.GetData().GetId());
            transaction.Transaction(data.GetData());
        }
    }

    public void Init(ChargeElementInfo data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
