/*
 * One bank slot showing a money product: its amount, money icon, sticker or stock badge, and a buy
 * button that credits silver or gold through a bank transaction. Controls.Init picks one of two
 * layouts from the stock manager's flag. Each layout writes every widget, so no value from a
 * previous product is left behind. Reset blanks all widgets and removes the button delegate.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BankSlot : MonoBehaviour, IGameObject, IDataView<IBankProductData>
{
    public Controls controls;

    [System.Serializable]
    public class Controls : IViewControls<IBankProductData>
    {
        private IBankProductData data;
        private IGameObject parent;

        public SpriteText normalPrice;
        public SpriteText stockPrice;

        public SpriteBase stockSignSprite;
        public SpriteText stockSignText;

        public SpriteBase stockPriceBack;

        public SpriteBase moneyTypeSprite;

        public SpriteBase sticker;
        public SpriteText stickerText;

        public UIButton buyButton;

        public void Init(IBankProductData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // The display mode follows Game.GetStockManager(). The amount actually credited on
            // purchase is decided separately, by the transaction classes, from NetworkManager.
            if (Game.GetStockManager().StockEnabled())
            {
                InitStockMode();
            }
            else
            {
                InitNormalMode();
            }
        }

        private void InitNormalMode()
        {
            stockSignSprite.SetTex(TexturesHolder.GetTransparentTexture());
            stockSignText.Text = string.Empty;

            if (data.GetMoneyType() == MoneyType.gold)
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetGoldTexture());
            }
            else
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
            }

            // Example: a base of 100 and an addition of 20 gives "100 + 20".
            normalPrice.Text = data.GetBaseCount().ToString() + " + " + data.GetAddition().ToString();
            
            stockPriceBack.SetTex(TexturesHolder.GetTransparentTexture());
            
            stockPrice.Text = string.Empty;

            if (data.IsBestChoice())
            {
                sticker.SetTex(TexturesHolder.GetBankSlotBestChoiceTexture());
                stickerText.Text = Localization.GetText("s6_best_choice");
            }
            else if (data.IsMostPopular())
            {
                sticker.SetTex(TexturesHolder.GetBankSlotMostPopularTexture());
                stickerText.Text = Localization.GetText("s6_most_popular");
            }
            else
            {
                sticker.SetTex(TexturesHolder.GetTransparentTexture());
                stickerText.Text = string.Empty;
            }

            // The lambda reads the data field when pressed, so each press buys the product the
            // slot currently holds.
            buyButton.SetValueChangedDelegate((IUIObject btn) =>
            {
                Buy(data);
                return;
            });

            // One cent is taken off the real price and shown left-aligned in a five-character
            // field: a real price of 2.00 becomes "$1.99 ", with one trailing space.
            buyButton.Text = string.Format("${0,-5:0.00}", (data.GetRealPrice() - 0.01f));
        }

        private void InitStockMode()
        {
            // Stock sign
            if (data.GetPackType() == MoneyPackType.test || data.GetPackType() == MoneyPackType.small || data.GetPackType() == MoneyPackType.medium)
            {
                // The small pack types (test, small, medium) get the red badge and the large ones
                // (large, verylarge, giant) get the other badge texture, both reading x2. Any
                // other pack type gets no badge.
                stockSignSprite.SetTex(TexturesHolder.GetBankSlotStockRedSignTexture());
                stockSignText.Text = "x2";
            }
            else if (data.GetPackType() == MoneyPackType.large || data.GetPackType() == MoneyPackType.verylarge || data.GetPackType() == MoneyPackType.giant)
            {
                stockSignSprite.SetTex(TexturesHolder.GetBankSlotStockPhioletSignTexture());
                stockSignText.Text =  "x2";
            }
            else
            {
                stockSignSprite.SetTex(TexturesHolder.GetTransparentTexture());
                stockSignText.Text = string.Empty;
            }

            // Money type sprite
            if (data.GetMoneyType() == MoneyType.gold)
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetGoldTexture());
            }
            else
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
            }

            // Normal price
            normalPrice.Text = data.GetBaseCount().ToString() + " + " + data.GetAddition().ToString();
            // The width is measured after the text is set, so the strike bar spans the price
            // string plus 10 units and is 7 units tall; a width of 80 gives a bar 90 by 7.
            var width = normalPrice.GetWidth(normalPrice.Text);

            var strike = (GameObject)Object.Instantiate(PrefabsHolder.GetStrikePrefab());
            strike.GetComponent<SpriteBase>().SetSize(width + 10.0f, 7.0f);

            // The bar is parented to the price label at z -0.2, so it draws over the text and
            // moves with it.
            strike.transform.parent = normalPrice.transform;
            strike.transform.localPosition = new Vector3(0.0f, 0.0f, -0.2f);

            // Stock price
            if (data.IsStock())
            {
                stockPriceBack.SetTex(TexturesHolder.GetBankSlotStockPriceBackgroundTexture());

                // Stock products show both counts doubled, so 100 + 20 becomes "200 + 40".
                // Non-stock products leave the second price empty.
                stockPrice.Text = (data.GetBaseCount() * 2).ToString() + " + " + (data.GetAddition() * 2).ToString();
            }
            else
            {
                stockPriceBack.SetTex(TexturesHolder.GetTransparentTexture());
                stockPrice.Text = string.Empty;
            }

            // Stock mode never shows the best-choice or most-popular sticker.
            sticker.SetTex(TexturesHolder.GetTransparentTexture());
            stickerText.Text = string.Empty;

            buyButton.SetValueChangedDelegate((IUIObject btn) =>
            {
                Buy(data);
                return;
            });

            // Uses the same one-cent deduction as normal mode, but right-aligned: 2.00 shows as "$
            // 1.99".
            buyButton.Text = string.Format("${0,5:0.00}", (data.GetRealPrice() - 0.01f));
        }

        public void Reset()
        {
            normalPrice.Text = string.Empty;
            stockPrice.Text = string.Empty;

            stockSignSprite.SetTex(TexturesHolder.GetTransparentTexture());
            stockSignText.Text = string.Empty;

            stockPriceBack.SetTex(TexturesHolder.GetTransparentTexture());

            moneyTypeSprite.SetTex(TexturesHolder.GetTransparentTexture());

            sticker.SetTex(TexturesHolder.GetTransparentTexture());
            stickerText.Text = string.Empty;

            // Clearing the delegate keeps a reset slot from starting a purchase.
            buyButton.SetValueChangedDelegate(null);
        }

        /// <summary>
        /// Chooses the transaction by money type; a type that is neither silver nor gold buys
        /// nothing.
        /// </summary>
        private void Buy(IBaseMoneyProductData baseData)
        {
            if (baseData.GetMoneyType() == MoneyType.silver)
            {
                new SilverBankTransaction().Transaction(baseData);
            }
            else if (baseData.GetMoneyType() == MoneyType.gold)
            {
                new GoldBankTransaction().Transaction(baseData);
            }
        }
    }

    public void Init(IBankProductData data)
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
