/*
 * Shows a story set's charge item price with a gold or silver icon and buys the item when the
 * button is pressed. Init wires the button and fills the view from the data, and ResetView clears
 * all three controls. A successful transaction re-initialises the story collection panel with the
 * same set id.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BuyChargeStorySetFrame : MonoBehaviour, IGameObject, IDataView<StoryCollectionData>
{

    [SerializeField]
    private UIButton buyButton;

    [SerializeField]
    private SpriteText priceText;

    [SerializeField]
    private SpriteBase moneyTypeSprite;

    private StoryCollectionData data;
    private StoreDifferentElementTransaction transaction = new StoreDifferentElementTransaction();

    public void Init(StoryCollectionData data)
    {
        this.data = data;
        buyButton.SetValueChangedDelegate(OnBuy);
        priceText.Text = data.GetChargeItem().GetPrice().ToString();

        // Only gold gets the gold icon. Any other money type falls through to the silver icon.
        if (data.GetChargeItem().GetMoneyType() == MoneyType.gold)
        {
            moneyTypeSprite.SetTex(TexturesHolder.GetGold2Texture());
        }
        else {
            moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
        }
    }

    public void ResetView()
    {
        buyButton.SetValueChangedDelegate(null);
        priceText.Text = string.Empty;
        // The transparent texture blanks the icon without leaving the sprite empty.
        moneyTypeSprite.SetTex(TexturesHolder.GetTransparentTexture());
    }

    private void OnBuy(IUIObject btn)
    {
        // The callback runs through the transaction object and rebuilds the singleton story
        // collection panel for this set's id.
        transaction.Transaction(data.GetChargeItem(), delegate
        {
            Singleton<StoryCollectionPanel>.GetSingleton(false).Init(data.GetId());
        });
    }

    public GameObject GetGameObject()
    {
        return base.gameObject;
    }
}
