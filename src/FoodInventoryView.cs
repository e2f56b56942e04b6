/*
 * Shows one food entry, lets the player eat owned food, and offers a purchase otherwise. The view
 * stores the FoodData, attaches or reuses a PlayerInventoryItemsChangedCount listener, and passes
 * data and itself to Controls.Init. Controls check the food manager: owned food gets its count,
 * full opacity and a use button; unowned food gets "0", half opacity and a buy button with its
 * price. Matching change events re-run Controls.Init. The use button calls the view's transaction
 * through ITransactionHolder, but only when the player is not at full health.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class FoodInventoryView : MonoBehaviour, IGameObject, ITransactionHolder<IItem>, IDataView<FoodData>
{
	public FoodInventoryView.Controls controls;

	private FoodData data;

	/// <summary>
	/// Returned by GetTransaction and run by a use click with the player's food item.
	/// </summary>
	private ITransaction<IItem> transaction = new InventoryFoodUseTransaction();

	public void Init(FoodData data)
	{
		// Stored first so later change events can redraw from it.
		this.data = data;
		PlayerInventoryItemsChangedCount playerInventoryItemsChangedCount = base.GetComponent<PlayerInventoryItemsChangedCount>();
		// Reuses the listener component if one exists, otherwise adds it.
		if (!playerInventoryItemsChangedCount)
		{
			playerInventoryItemsChangedCount = base.gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
		}
		playerInventoryItemsChangedCount.RegisterAction(new Action<string, int, InventoryItemType>(this.OnInventoryChanged));
		this.controls.Init(data, this);
	}

	private void OnInventoryChanged(string id, int count, InventoryItemType type)
	{
		// Only events for this food's id and type trigger a redraw; the count argument is unused
		// and the food manager is queried again.
		if (this.data != null && this.data.GetInventoryItemType() == type && this.data.GetId() == id)
		{
			this.controls.Init(this.data, this);
		}
	}

	public void ResetView()
	{
		this.controls.Reset();
	}

	public GameObject GetGameObject()
	{
		return base.gameObject;
	}

	public ITransaction<IItem> GetTransaction()
	{
		return this.transaction;
	}

	[Serializable]
	public class Controls : InventoryViewControls<FoodData>
	{
		private FoodData data;

		private IGameObject parent;

		public UIButton buyButton;

		public SpriteBase moneyIcon;

		public SpriteText priceText;

		/// <summary>
		/// Receives the current data on each buy click.
		/// </summary>
		private StoreFoodElementTransactionWithoutApprove buyTransaction = new StoreFoodElementTransactionWithoutApprove();

		private void EnableUseButton()
		{
			// The flag is cleared before activation so DisableSafeOnEnable does not deactivate the
			// button as it comes on.
			this.useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.useButton.gameObject.SetActiveRecursively(true);
			this.useButton.controlIsEnabled = true;
			this.useButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				// Eating is allowed only below full health; at full health the item stays in the
				// stock and a message explains why.
				if (!Game.GetPlayerStats().IsFullHealth())
				{
					((ITransactionHolder<IItem>)this.parent).GetTransaction().Transaction(Game.GetInventoryManager().GetFoodManager().GetItem(this.data.GetId()));
				}
				else
				{
					// The message box has a single OK button with no action attached, so closing
					// it does nothing further.
					MessageBoxPanel.Data message = new MessageBoxPanel.Data
					{
						Message = Localization.GetText("s6_msg_full_health"),
						PositiveButtonTitle = Localization.GetText("s6_btn_ok"),
						PositiveButtonAction = null
					};
					MessageBoxPanel.Create(message);
				}
			});
		}

		private void DisableUseButton()
		{
			this.useButton.SetValueChangedDelegate(null);
			this.useButton.controlIsEnabled = false;
			// The flag is set so a recursive activation of a parent keeps the button hidden.
			this.useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.useButton.gameObject.SetActiveRecursively(false);
		}

		private void EnableBuyButton()
		{
			this.buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.buyButton.gameObject.SetActiveRecursively(true);
			this.buyButton.controlIsEnabled = true;
			this.buyButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				// Writes a log line on each buy click before the purchase transaction runs.
				UnityEngine.Debug.Log("ON BUY BUTTON");
				this.buyTransaction.Transaction(this.data);
			});
			this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.moneyIcon.gameObject.SetActiveRecursively(true);
			this.priceText.gameObject.SetActiveRecursively(true);
			// Any money type other than gold shows the silver icon.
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
			this.buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.buyButton.gameObject.SetActiveRecursively(false);
			this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
			this.moneyIcon.gameObject.SetActiveRecursively(false);
			this.priceText.gameObject.SetActiveRecursively(false);
		}

		public override void Init(FoodData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			this.nameText.Text = data.GetName();
			this.descriptionText.Text = data.GetDescription();
			this.viewSprite.SetTex(data.GetTexture());
			// Owned food: count, full opacity, use button shown and buy button hidden. Unowned
			// food: "0", half opacity, buy button shown.
			if (Game.GetInventoryManager().GetFoodManager().HasItem(data.GetId()))
			{
				IItem item = Game.GetInventoryManager().GetFoodManager().GetItem(data.GetId());
				this.countText.Text = item.GetCount().ToString();
				this.viewSprite.SetMaterialColorAlpha(1f);
				this.EnableUseButton();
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
			base.Reset();
			// Base reset, then the buy parts and the use button are hidden with their self-disable
			// flags set.
			this.DisableBuyButton();
			this.DisableUseButton();
		}
	}
}
