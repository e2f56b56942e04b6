/*
 * Shows one tool slot: name, description, image and owned count, plus a buy button with price and
 * currency icon when the player owns none. Init also attaches an inventory-change handler, and
 * when a change matches this tool's id and type the slot is redrawn from the same data. ResetView
 * hides the use and buy controls.
 */
using Veltafen.DataResources;
using UnityEngine;

public class ToolInventoryView : MonoBehaviour, IGameObject, IDataView<ToolData>
{
    [System.Serializable]
    public class Controls : InventoryViewControls<ToolData>
    {
        private ToolData data;
        private IGameObject parent;
        public UIButton buyButton;

        public SpriteBase moneyIcon;
        public SpriteText priceText;

        private StoreToolElementTransaction buyTransaction = new StoreToolElementTransaction();
        
        private void EnableUseButton()
        {
			useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			useButton.gameObject.SetActiveRecursively(true);
            useButton.controlIsEnabled = true;
            useButton.SetValueChangedDelegate((btn) =>
            {
            });
        }
        /// <summary>
        /// Clears the handler and disables input before deactivating, with the DisableSafeOnEnable
        /// flag set to match the hidden state.
        /// </summary>
        private void DisableUseButton()
        {
            useButton.SetValueChangedDelegate(null);
            useButton.controlIsEnabled = false;
			useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			useButton.gameObject.SetActiveRecursively(false);
			
        }
        private void EnableBuyButton()
        {
			buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			buyButton.gameObject.SetActiveRecursively(true);
            buyButton.controlIsEnabled = true;
            // The handler reads the data field only when clicked, so it buys whatever tool Init
            // last stored.
            buyButton.SetValueChangedDelegate((btn) =>
            {
                buyTransaction.Transaction(data);
            });

            moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
            priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
            moneyIcon.gameObject.SetActiveRecursively(true);
            priceText.gameObject.SetActiveRecursively(true);

            // Any money type other than gold shows the silver icon.
            if (data.GetMoneyType() == MoneyType.gold)
                moneyIcon.SetTex(TexturesHolder.GetGoldTexture());
            else
                moneyIcon.SetTex(TexturesHolder.GetSilverTexture());

            priceText.Text = data.GetPrice().ToString();
        }
        private void DisableBuyButton()
        {
            buyButton.SetValueChangedDelegate(null);
            buyButton.controlIsEnabled = false;
			buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			buyButton.gameObject.SetActiveRecursively(false);

			moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);

			moneyIcon.gameObject.SetActiveRecursively(false);
			priceText.gameObject.SetActiveRecursively(false);
        }
        public override void Init(ToolData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            nameText.Text = data.GetName();
            descriptionText.Text = data.GetDescription();

            viewSprite.SetTex(data.GetTexture());


            // Owned tools show their count at full alpha with no buy option; unowned tools show 0
            // at half alpha with the buy controls. The use button is disabled in both cases.
            if (Game.GetInventoryManager().GetToolManager().HasItem(data.GetId()))
            {
                var item = Game.GetInventoryManager().GetToolManager().GetItem(data.GetId());
                countText.Text = item.GetCount().ToString();
                viewSprite.SetMaterialColorAlpha(1f);
                DisableUseButton();
                DisableBuyButton();
            }
            else
            {
                countText.Text = "0";
                viewSprite.SetMaterialColorAlpha(0.5f);
                DisableUseButton();
                EnableBuyButton();
            }


        }

        /// <summary>
        /// Hides both button groups after the shared reset in InventoryViewControls.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            DisableUseButton();
            DisableBuyButton();
        }


    }

    public Controls controls;

    private ToolData vData;

    public void Init(ToolData data)
    {
        // Kept for OnInventoryChanged, which redraws the slot from it.
        vData = data;
        controls.Init(data, this);
        
        // APPEND HANDLER
        var comp = GetComponent<PlayerInventoryItemsChangedCount>();
        // Reuses an existing handler component, so repeated Init calls add only one;
        // RegisterAction is still called on every Init.
        if (!comp)
            comp = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();

        comp.RegisterAction(OnInventoryChanged);
    }

    private void OnInventoryChanged(string id, int count, InventoryItemType type)
    {
        // Ignored before the first Init; otherwise only a change to this exact tool id and item
        // type redraws the slot, which can switch it between the owned and buy states.
        if (vData != null)
            if (vData.GetInventoryItemType() ==  type && vData.GetId() == id )
            {
              controls.Init(vData, this);  
            }
    }

    public void ResetView()
    {
        controls.Reset();
    }

    private void OnEnable()
    {
    }

	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
