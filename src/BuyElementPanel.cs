/*
 * Store popup for a single tool or bonus item. Create instantiates the cached prefab and sets the
 * entry name. It then calls Init with the item data and finally shows the panel. Init fills the
 * labels and price icon, wires the buy and close buttons and shows how many of the item the player
 * owns. It also registers a listener that redraws that count whenever the inventory changes for
 * the same item id. The buy button routes the stored item to the transaction object that matches
 * its store type.
 */
using Veltafen.DataResources;

using UnityEngine;

public class BuyElementPanel : BasePanel<IStoreElementData>
{
    public const string PANEL_NAME = "BUY_ELEMENT_PANEL";

    #region Assets

    [SerializeField]
    private SpriteText itemName;
    [SerializeField]
    private SpriteText itemDescription;
    [SerializeField]
    private SpriteBase itemIcon;
    [SerializeField]
    private SpriteText itemPrice;
    [SerializeField]
    private SpriteBase moneyIcon;
    [SerializeField]
    private UIButton buyButton;
    [SerializeField]
    private OfferView[] offerViews;
    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private SpriteText itemCount;

    #endregion

    private static GameObject prefab;
    private string entry_name = string.Empty;

    private StoreBonusElementTransaction bonusTransaction = new StoreBonusElementTransaction();
    private StoreToolElementTransaction toolTransaction = new StoreToolElementTransaction();

    public void SetEntryName(string en)
    {
        entry_name = en;
    }

    public override string GetPanelName()
    {
        return PANEL_NAME;
    }

    /// <summary>
    /// Must be called before the panel is used: base.Init stores initData, and UpdateItemCount and
    /// the buy handler both read it back through GetPanelData.
    /// </summary>
    public override void Init(IStoreElementData initData)
    {
        base.Init(initData);

        itemName.Text = initData.GetName();
        itemDescription.Text = initData.GetDescription();
        itemIcon.SetTex(initData.GetTexture());
        itemPrice.Text = initData.GetPrice().ToString();

        // Only MoneyType.gold gets the gold icon; every other money type shows the silver one.
        if (initData.GetMoneyType() == MoneyType.gold)
        {
            moneyIcon.SetTex(TexturesHolder.GetGoldTexture());
        }
        else
        {
            moneyIcon.SetTex(TexturesHolder.GetSilverTexture());
        }

        buyButton.SetValueChangedDelegate(OnBuyButton);

        foreach (OfferView view in offerViews)
        {
            view.Init();
        }

        closeButton.SetValueChangedDelegate(OnClose);

        UpdateItemCount();

        // After this call, any inventory change reported through PlayerInventoryItemsChangedCount
        // reaches OnInventoryChangedCount for as long as the panel lives.
        GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChangedCount);
    }

    /// <summary>
    /// Reads the owned count from the bonus manager for bonus items and from the tool manager for
    /// every other store type. A count of 0 is shown as "0", and any other value is shown as its
    /// number.
    /// </summary>
    private void UpdateItemCount()
    {
        int val = 0;

        if (GetPanelData().GetStoreDataType() == StoreDataType.bonus)
        {
            val = Game.GetInventoryManager().GetBonusManager().GetItemCount(GetPanelData().GetId());
        }
        else
        {
            val = Game.GetInventoryManager().GetToolManager().GetItemCount(GetPanelData().GetId());
        }


        if (val == 0)
        {
            itemCount.Text = "0";
        }
        else
        {
            itemCount.Text = val.ToString();
        }
    }

    private void OnInventoryChangedCount(string itemId, int iCount, InventoryItemType itemType)
    {
        // Only tool and bonus changes for this panel's item id trigger a refresh.
        if (itemType == InventoryItemType.tool || itemType == InventoryItemType.bonus)
        {
            if (itemId == GetPanelData().GetId())
            {
                UpdateItemCount();
            }
        }
    }

    private void OnBuyButton(IUIObject btn)
    {
        // A tool goes through the tool transaction and a bonus through the bonus transaction.
        // Any other store type does nothing.
        if (GetPanelData().GetStoreDataType() == StoreDataType.tool)
        {
            toolTransaction.Transaction(GetPanelData());
        }
        else if (GetPanelData().GetStoreDataType() == StoreDataType.bonus)
        {
            bonusTransaction.Transaction(GetPanelData());
        }
    }

    /// <summary>
    /// Closing only hides the panel and does not destroy it.
    /// </summary>
    private void OnClose(IUIObject btn)
    {
        Hide(null);
    }

    #region Statics

    /// <summary>
    /// Loads the prefab from "Panels/BuyElementPanel" into the static cache shared by every panel
    /// instance.
    /// </summary>
    public static GameObject GetPrefab()
    {
        Utils.LoadPrefab(ref prefab, "Panels/BuyElementPanel");
        return prefab;
    }

    /// <summary>
    /// The order matters. The entry name is set before Init, and Init runs before Show, so the
    /// panel is filled before it becomes visible. The window is placed at (0, 120, -40).
    /// </summary>
    public static void Create(IStoreElementData toolData, string entry_name)
    {
        GameObject window = ObjectUtils.CreateGameObject(GetPrefab(), 0f, 120f, -40f);
        window.GetComponent<BuyElementPanel>().SetEntryName(entry_name);
        window.GetComponent<BuyElementPanel>().Init(toolData);
        window.GetComponent<BuyElementPanel>().Show(null);
    }

    #endregion

    /// <summary>
    /// Releases the serialized references and the shared static prefab cache when this panel is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        itemName = null;
        itemDescription = null;
        itemIcon = null;
        itemPrice = null;
        moneyIcon = null;
        buyButton = null;
        offerViews = null;
        closeButton = null;
        itemCount = null;
        prefab = null;
    }
}
