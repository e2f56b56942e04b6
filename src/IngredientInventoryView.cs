/*
 * Shows one ingredient entry and refreshes it when the player's stock of that ingredient changes.
 * The view stores the data, fills Controls, then attaches or reuses a
 * PlayerInventoryItemsChangedCount listener. Events from that listener for the same id and type
 * re-run Controls.Init. Controls ask the ingredient manager whether the player owns the item. An
 * owned ingredient shows its count at full opacity with both buttons hidden. An unowned one shows
 * "0", a dimmed picture and a buy button with its price.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class IngredientInventoryView : MonoBehaviour, IGameObject, IDataView<IngredientData>
{
	public IngredientInventoryView.Controls controls;

	private IngredientData vData;

	public void Init(IngredientData data)
	{
		this.vData = data;
		this.controls.Init(data, this);
		PlayerInventoryItemsChangedCount playerInventoryItemsChangedCount = base.GetComponent<PlayerInventoryItemsChangedCount>();
		// Adds the listener component only when the object does not already have one.
		if (!playerInventoryItemsChangedCount)
		{
			playerInventoryItemsChangedCount = base.gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
		}
		playerInventoryItemsChangedCount.RegisterAction(new Action<string, int, InventoryItemType>(this.OnInventoryChanged));
	}

	private void OnInventoryChanged(string id, int count, InventoryItemType type)
	{
		// The count argument is ignored; a matching id and type just redraws from the ingredient
		// manager.
		if (this.vData != null && this.vData.GetInventoryItemType() == type && this.vData.GetId() == id)
		{
			this.controls.Init(this.vData, this);
		}
	}

	public void ResetView()
	{
		this.controls.Reset();
	}

	private void OnEnable()
	{
	}

	public GameObject GetGameObject()
	{
		return base.gameObject;
	}

	[Serializable]
	public class Controls : InventoryViewControls<IngredientData>
	{
		private IngredientData data;

		private IGameObject parent;

		public UIButton buyButton;

		public SpriteBase moneyIcon;

		public SpriteText priceText;

		/// <summary>
		/// Receives the current data on each buy click.
		/// </summary>
		private StoreIngredientsElementTransaction buyTransaction = new StoreIngredientsElementTransaction();

		private void EnableUseButton()
		{
			this.useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.useButton.gameObject.SetActiveRecursively(true);
			this.useButton.controlIsEnabled = true;
			this.useButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
			});
		}

		private void DisableUseButton()
		{
			this.useButton.SetValueChangedDelegate(null);
			this.useButton.controlIsEnabled = false;
			this.useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.useButton.gameObject.SetActiveRecursively(false);
		}

		private void EnableBuyButton()
		{
			// The flag is cleared before activation so DisableSafeOnEnable leaves the button on.
			this.buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.buyButton.gameObject.SetActiveRecursively(true);
			this.buyButton.controlIsEnabled = true;
			this.buyButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				this.buyTransaction.Transaction(this.data);
			});
			this.moneyIcon.gameObject.SetActiveRecursively(true);
			this.priceText.gameObject.SetActiveRecursively(true);
			// Money types other than gold get the silver icon.
			if (this.data.GetMoneyType() == MoneyType.gold)
			{
				this.moneyIcon.SetTex(TexturesHolder.GetGoldTexture());
			}
			else
			{
				this.moneyIcon.SetTex(TexturesHolder.GetSilverTexture());
			}
			this.priceText.Text = this.data.GetPrice().ToString();
		}

		private void DisableBuyButton()
		{
			this.buyButton.SetValueChangedDelegate(null);
			this.buyButton.controlIsEnabled = false;
			// The flag is set so a recursive activation of a parent keeps the button hidden.
			this.buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.buyButton.gameObject.SetActiveRecursively(false);
			this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.moneyIcon.gameObject.SetActiveRecursively(false);
			this.priceText.gameObject.SetActiveRecursively(false);
		}

		public override void Init(IngredientData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			this.nameText.Text = data.GetName();
			this.descriptionText.Text = data.GetDescription();
			this.viewSprite.SetTex(data.GetTexture());
			// Owned ingredients show their count at full opacity with no buttons; unowned ones
			// show "0" at half opacity with the buy button.
			if (Game.GetInventoryManager().GetIngredientManager().HasItem(data.GetId()))
			{
				IItem item = Game.GetInventoryManager().GetIngredientManager().GetItem(data.GetId());
				this.countText.Text = item.GetCount().ToString();
				this.viewSprite.SetMaterialColorAlpha(1f);
				this.DisableUseButton();
				this.DisableBuyButton();
			}
			else
			{
				this.countText.Text = "0";
				this.viewSprite.SetMaterialColorAlpha(0.5f);
				this.DisableUseButton();
				this.EnableBuyButton();
			}
		}

		public override void Reset()
		{
			// Base reset, then both buttons and the price parts are hidden with their flags set.
			base.Reset();
			this.DisableUseButton();
			this.DisableBuyButton();
		}
	}
}
