/*
 * Shows one store item with its price, the player's gold and silver, and how many of the item the
 * player owns, and lets the player buy or use it. Create builds the prefab, fills it through Init
 * and shows it. Init also subscribes to inventory, player stats and quest stage changes, so counts
 * and balances stay current while the dialog is open, and tells the tutorial manager which item
 * was opened. Buying is handed to the caller's BuyAction; using is handled here for bonus and food
 * items only. Closing and disabling remove tutorial arrows, and destroying the dialog unloads its
 * prefab.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.PlayerAPI;
using Veltafen.Quests;

[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
[RequireComponent(typeof(PlayerStatsChangedHandler))]
public class StoreBuyUseDialog : BasePanel<StoreBuyUseDialog.StoreBuyUseDialogData>
{
    public const string PANEL_NAME = "STORE_BUY_USE_DIALOG";
    [SerializeField] private SpriteText nameText;
    [SerializeField] private SpriteText descriptionText;
    [SerializeField] private SpriteText priceText;
    [SerializeField] private SpriteBase moneyTypeIcon;
    [SerializeField] private SpriteText playerGoldCount;
    [SerializeField] private SpriteText playerSilverCount;
    [SerializeField] private SpriteText itemCount;
    [SerializeField] private UIButton buyButton;
    [SerializeField] private UIButton useButton;
    [SerializeField] private UIButton closeButton;
    [SerializeField] private SpriteBase elementIcon;
    /// /////////////////////////////////////////////////
    public override string GetPanelName()
    {
        return PANEL_NAME;
    }

    /// /////////////////////////////////////////////////
    public void OnDisable()
    {
        // Unity calls this when the component is disabled and before it is destroyed, so the use
        // arrow is removed however the dialog goes away.
        Game.GetManualManager().destroy_use_arrow_on_store_buy_use_dialog();
    }

    public override void Init(StoreBuyUseDialogData initData)
    {
        // The helpers called below read the element through GetPanelData rather than initData.
        base.Init(initData);
        nameText.Text = initData.Element.GetName();
        descriptionText.Text = initData.Element.GetDescription();
        priceText.Text = initData.Element.GetPrice().ToString();

        // A money type other than gold or silver leaves the icon's prefab texture in place.
        if (initData.Element.GetMoneyType() == MoneyType.gold)
            moneyTypeIcon.SetTex(TexturesHolder.GetGoldTexture());
        else if (initData.Element.GetMoneyType() == MoneyType.silver)
            moneyTypeIcon.SetTex(TexturesHolder.GetSilverTexture());
        // Balances start as plain text here; later changes animate through NumberText in
        // OnPlayerStatsChanged.
        UpdatePlayerStats();
        UpdateItemCount();
        UpdateUseButton();
        buyButton.SetValueChangedDelegate(OnBuy);
        closeButton.SetValueChangedDelegate(OnClose);
        GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChanged);
        GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
        GetComponent<QuestStageChangedHandler>().RegisterAction(OnQuestStageChanged);
        elementIcon.SetTex(initData.Element.GetTexture());

        // Both tutorial controllers are told which element the panel was opened for.
        Game.GetManualManager().buy_use_panel_opened(initData.Element);
        Game.GetManualManager()
            .GetMQ0008Controller()
            .buy_use_panel_opened(initData.Element);
    }

    private void OnQuestStageChanged(Quest quest)
    {
        // The use arrow appears only while quest MQ0002 is running at stage 20.
        if (quest.GetId() == "MQ0002" &&
            quest.IsRunning() &&
            quest.GetStage() == 20)
        {
            Game.GetManualManager().create_use_arrow_on_store_buy_use_dialog();
        }
    }

    private void OnInventoryChanged(string id, int count, InventoryItemType iType)
    {
        // Inventory events for other items are ignored.
        if (GetPanelData().Element.GetId() == id)
        {
            UpdateItemCount();
            UpdateUseButton();
        }
    }

    private void OnPlayerStatsChanged(PlayerStatsParam param)
    {
        // Each balance animates from its old value to its new one; a StatsType of all updates
        // both.
        if (param.StatsType == StatsType.gold)
            playerGoldCount.
                GetComponent<NumberText>().
                SetNumber(param.OldParam.Gold, param.Gold);
        if (param.StatsType == StatsType.silver)
            playerSilverCount.
                GetComponent<NumberText>().
                SetNumber(param.OldParam.Silver, param.Silver);
        if (param.StatsType == StatsType.all)
        {
            playerGoldCount.
                GetComponent<NumberText>().
                SetNumber(param.OldParam.Gold, param.Gold);
            playerSilverCount.
                GetComponent<NumberText>().
                SetNumber(param.OldParam.Silver, param.Silver);
        }
    }

    private void UpdatePlayerStats()
    {
        playerGoldCount.Text = Game.GetPlayerStats().GetGold().ToString();
        playerSilverCount.Text = Game.GetPlayerStats().GetSilver().ToString();
    }

    private void UpdateItemCount()
    {
        int count = GetItemCount();
        if (count == 0)
            itemCount.Text = "0";
        else
            itemCount.Text = count.ToString();
    }

    private void UpdateUseButton()
    {
        IStoreElementData element = GetPanelData().Element;

        // These types can never be used from this dialog, whatever the count.
        if (element.GetStoreDataType() == StoreDataType.different ||
            element.GetStoreDataType() == StoreDataType.charge_element ||
            element.GetStoreDataType() == StoreDataType.charge_story_collection_element ||
            element.GetStoreDataType() == StoreDataType.weapon ||
            element.GetStoreDataType() == StoreDataType.ingredient)
        {
            useButton.controlIsEnabled = false;
            return;
        }

        // Other types are usable only while at least one is owned: a food item with count 2
        // enables the button, and with count 0 disables it.
        if (GetItemCount() > 0)
        {
            useButton.controlIsEnabled = true;
            // OnUse is subscribed only when the button becomes enabled.
            useButton.SetValueChangedDelegate(OnUse);
        }
        else
        {
            useButton.controlIsEnabled = false;
        }
    }

    private int GetItemCount()
    {
        IStoreElementData element = GetPanelData().Element;
        // Each store type reads from its own inventory manager; different, both charge types and
        // weapon share the other manager, and any type not listed counts as 0.
        switch (element.GetStoreDataType())
        {
            case StoreDataType.bonus:
                return Game.GetInventoryManager().GetBonusManager().GetItemCount(element.GetId());
            case StoreDataType.food:
                return Game.GetInventoryManager().GetFoodManager().GetItemCount(element.GetId());
            case StoreDataType.tool:
                return Game.GetInventoryManager().GetToolManager().GetItemCount(element.GetId());
            case StoreDataType.different:
                return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());
            case StoreDataType.charge_element:
                return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());
            case StoreDataType.charge_story_collection_element:
                return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());
            case StoreDataType.weapon:
                return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());
            case StoreDataType.ingredient:
                return Game.GetInventoryManager().GetIngredientManager().GetItemCount(element.GetId());
        }
        return 0;
    }

    private void OnBuy(IUIObject btn)
    {
        // Buying is left entirely to the caller; a null BuyAction makes the button do nothing.
        if (GetPanelData().BuyAction != null)
            GetPanelData().BuyAction();
    }

    private void OnUse(IUIObject btn)
    {
        IStoreElementData element = GetPanelData().Element;
        // The count is checked again, because the inventory may have changed since the button was
        // enabled.
        if (GetItemCount() > 0)
        {
            // Only bonus and food items have a case here; any other type passes through the switch
            // with no effect.
            switch (GetPanelData().Element.GetStoreDataType())
            {
                case StoreDataType.bonus:
                    // One bonus leaves the inventory and is activated, tutorial quests waiting on
                    // USE_BONUS are completed, and the dialog closes.
                    Game.GetInventoryManager().GetBonusManager().RemoveItem(element.GetId(), 1);
                    Game.GetActiveBonusManager().AddBonus(element.GetId());
                    Game.GetQuestManager().CompleteTutorialQuests("USE_BONUS");
                    if (element.GetId() == "BON002")
                        Game.GetManualManager().bonus_used(element);
                    OnClose(null);
                    break;
                case StoreDataType.food:
                    // At full health nothing is consumed and the full-health message is shown,
                    // leaving the dialog open.
                    if (!Game.GetPlayerStats().IsFullHealth())
                    {
                        Game.GetInventoryManager().GetFoodManager().RemoveItem(element.GetId(), 1);
                        // The effect is looked up by the id stored on the food data; a missing
                        // effect is logged and the use stops there.
                        IEffectData<FoodEffect> effectData =
                            Res.GetEffectsDataManager().GetFoodEffectManager().GetEffect(((FoodData) element).GetEffect());
                        if (effectData == null)
                        {
                            Debug.LogError("not exist such food effect" + ((FoodData) element).GetEffect());
                            break;
                        }
                        // A nonzero tag raises maximum health by the tag amount before health is
                        // increased by the effect's value.
                        if (effectData.GetTag() != 0)
                            Game.GetPlayerStats().AddMaxHeathAddition(effectData.GetTag());
                        Game.GetPlayerStats().AddHealth(effectData.GetValue());
                        if (element.GetId() == "F0001")
                            Game.GetManualManager().GetMQ0008Controller().UseF0001();
                        OnClose(null);
                    }
                    else
                    {
                        ObjectUtils.CreateFullHealthMsg();
                    }
                    break;
            }
        }
    }

    private void OnClose(IUIObject btn)
    {
        // For BON002 while MQ0002 runs, and for F0001 while MQ0008 runs, the tutorial arrows are
        // removed before hiding.
        if (GetPanelData().Element.GetId() == "BON002")
        {
            Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
            if (quest.IsRunning())
            {
                Game.GetManualManager().DestroyMQ0002BuyArrow();
                Game.GetManualManager().destroy_use_arrow_on_store_buy_use_dialog();
            }
        }
        if (GetPanelData().Element.GetId() == "F0001")
        {
            Quest quest = Game.GetQuestManager().GetQuest("MQ0008");
            if (quest.IsRunning())
            {
                Game.GetManualManager().GetMQ0008Controller().DestroyArrowOnBuyButton();
                Game.GetManualManager()
                    .GetMQ0008Controller()
                    .destroy_use_arrow_on_store_buy_use_dialog();
            }
        }
        Hide();
    }

    public static void Create(StoreBuyUseDialogData data)
    {
        Debug.Log("CREATE STORE BUY USE DIALOG");
        GameObject gmo = ObjectUtils.CreateGameObject(PrefabsHolder.GetStoreBuyUseDialogPrefab(), 0f, 120f, -110);
        gmo.GetComponent<StoreBuyUseDialog>().Init(data);
        gmo.GetComponent<StoreBuyUseDialog>().Show();
    }

    void OnDestroy()
    {
        nameText = null;
        descriptionText = null;
        priceText = null;
        moneyTypeIcon = null;
        playerGoldCount = null;
        playerSilverCount = null;
        itemCount = null;
        buyButton = null;
        useButton = null;
        closeButton = null;
        elementIcon = null;
        // Fields are cleared, and the dialog prefab is unloaded through PrefabsHolder when the
        // dialog is destroyed.
        PrefabsHolder.UnloadStoreBuyUseDialogPrefab();
    }

    /// /////////////////////////////////////////////////
    public class StoreBuyUseDialogData
    {
        /// <summary>
        /// The item shown; it must not be null, since Init reads it at once.
        /// </summary>
        public IStoreElementData Element { get; set; }
        /// <summary>
        /// Optional; called on each press of the buy button.
        /// </summary>
        public Action BuyAction { get; set; }
    }
}
