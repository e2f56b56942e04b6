/*
 * Shows a purchase dialog for one tool. Create spawns the prefab, and Init fills the name,
 * description, icon, price, currency icon and owned count from the ToolData and wires up the buy
 * button, the close button and the offer views. Show then darkens the background and brings the
 * panel in. The buy button hands the panel's ToolData to a BuyToolInSearchTransaction, and
 * inventory events for the same tool id refresh the owned count. Hide removes the window record
 * and the overlay, then destroys the panel after its exit transition.
 */
using Veltafen.DataResources;
using UnityEngine;

public class BuyToolPanel : BasePanel<ToolData>
{
    public const string PANEL_NAME = "BUY_TOOL_PANEL";

    [SerializeField] private SpriteText itemName;
    [SerializeField] private SpriteText itemDescription;
    [SerializeField] private SpriteBase itemIcon;
    [SerializeField] private SpriteText itemPrice;
    [SerializeField] private SpriteBase moneyIcon;
    [SerializeField] private UIButton buyButton;
    [SerializeField] private OfferView[] offerViews;
    [SerializeField] private UIButton closeButton;
    [SerializeField] private SpriteText itemCount;

    /// <summary>
    /// Background darkening overlay, created in Show and destroyed only in Hide's transition
    /// callback.
    /// </summary>
    private DarkInSearchTextureManager dark = new DarkInSearchTextureManager ();
    private BuyToolInSearchTransaction transaction = new BuyToolInSearchTransaction();

    private static GameObject prefab = null;

    public override string GetPanelName()
    {
        return PANEL_NAME;
    }

    public override void Init(ToolData initData)
    {
        base.Init (initData);

        itemName.Text = initData.GetName();
        itemDescription.Text = initData.GetDescription();
        itemIcon.SetTex(initData.GetTexture());
        itemPrice.Text = initData.GetPrice().ToString();

        // Only MoneyType.gold shows the gold icon; every other type shows silver.
        if(initData.GetMoneyType() == MoneyType.gold)
        {
            moneyIcon.SetTex(TexturesHolder.GetGoldTexture ());
        }
        else
        {
            moneyIcon.SetTex(TexturesHolder.GetSilverTexture());
        }

        buyButton.SetValueChangedDelegate(OnBuyButton);

        foreach (OfferView ov in offerViews)
        {
            ov.Init ();
        }

        closeButton.SetValueChangedDelegate(OnClose);

        // The count is read once here; later changes arrive through OnInventoryChangedCount, which
        // is registered below.
        UpdateItemCount();

        // Needs a PlayerInventoryItemsChangedCount component on the same GameObject; without one,
        // GetComponent returns null and this line throws.
        GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChangedCount); 
    }


    public override void Show(System.Action completeAction)
    {
        // Registers the panel name with the window state, so code that checks ExistWindows (such
        // as HealthToolsNotifier's icon handlers) sees that a window is open; Hide removes the
        // name again.
        Game.GetWindowState().AddWindow(GetPanelName());


        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

        // The temporary delegate is attached before BringInForward starts the transition, so the
        // completion action and the appear sound run once the panel has finished coming in.
        this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t)=>
            {
                if(completeAction != null)
                {
                    completeAction();
                }

                if(Singleton<SoundManager>.GetSingleton())
                {
                    Singleton<SoundManager>.GetSingleton().PlayPanelAppear();
                }
            });

        this.Panel().BringInForward();


    }

    public override void Hide(System.Action<object> completeAction)
    {
        // All cleanup waits for the dismiss transition: the window record is removed, the overlay
        // destroyed, the callback invoked with null, the sound played, and finally the GameObject
        // destroyed, which triggers OnDestroy.
        this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t)=>
            {
                Game.GetWindowState().RemoveWindow(GetPanelName());

                dark.Destroy();

                if(completeAction != null)
                {
                    completeAction(null);
                }

                if(Singleton<SoundManager>.GetSingleton())
                {
                    Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();
                }

                Destroy(gameObject);
            });

        this.Panel().DismissForward();
    }

    private void UpdateItemCount()
    {
        var count = Game.GetInventoryManager().GetToolManager().GetItemCount(GetPanelData().GetId());
        if(count == 0)
        {
            itemCount.Text = "0";
        }
        else
        {
            itemCount.Text = count.ToString();
        }



    }
    
    #region Callbacks listeners
    /// <summary>
    /// Ignores events for other item types and other tool ids; iCount is not used, because
    /// UpdateItemCount re-reads the count from the inventory.
    /// </summary>
    private void OnInventoryChangedCount(string itemId, int iCount, InventoryItemType itemType)
    {
        if(itemType == InventoryItemType.tool)
        {
            if(itemId == GetPanelData().GetId())
            {
                UpdateItemCount();
            }
        }
    }

    private void OnBuyButton(IUIObject btn)
    {
        transaction.Transaction(GetPanelData());
    }

    private void OnClose(IUIObject btn)
    {
        Hide(null);
    }
    #endregion


    #region Prefab & Create
    public static GameObject GetPrefab()
    {
        Utils.LoadPrefab(ref prefab, "Panels/BuyToolPanel");
        return prefab;
    }

    public static void Create(ToolData toolData)
    {
        var go = ObjectUtils.CreateGameObject(GetPrefab(), 0, 120f, -40f);

        go.GetComponent<BuyToolPanel>().Init(toolData);

        go.GetComponent<BuyToolPanel>().Show(null);
    }
    #endregion

    #region OnDestroy()
    /// <summary>
    /// Drops references to the serialized widgets and the overlay. Clearing the static prefab means
    /// the next GetPrefab call passes a null field to Utils.LoadPrefab again.
    /// </summary>
    void OnDestroy()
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

        dark = null;
        
        prefab = null;
    }
    #endregion
}
