/*
 * Shows one DifferentData entry and refreshes it when the player's stock of that entry changes.
 * The view stores the data, hands itself to Controls.Init, then attaches or reuses a
 * PlayerInventoryItemsChangedCount listener. Events from that listener for the same id and type
 * re-run Controls.Init. Controls read ownership from the other-items manager. An owned entry shows
 * its count at full opacity with both buttons hidden. An unowned one shows "0", a dimmed picture
 * and a buy button with its price. Re-enabling the view does not refresh it here.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class DifferentInventoryView : MonoBehaviour, IGameObject, IDataView<DifferentData>
{
	public DifferentInventoryView.Controls controls;

	private DifferentData vData;

	public void Init(DifferentData data)
	{
		this.vData = data;
		this.controls.Init(data, this);
		PlayerInventoryItemsChangedCount playerInventoryItemsChangedCount = base.GetComponent<PlayerInventoryItemsChangedCount>();
		// Reuses an existing listener component, adding one only when the object has none.
		if (!playerInventoryItemsChangedCount)
		{
			playerInventoryItemsChangedCount = base.gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
		}
		playerInventoryItemsChangedCount.RegisterAction(new Action<string, int, InventoryItemType>(this.OnInventoryChanged));
	}

	private void OnInventoryChanged(string id, int count, InventoryItemType type)
	{
		// Only events for this entry's id and item type refresh the controls; the count argument
		// is ignored and the manager is asked again.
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
	public class Controls : InventoryViewControls<DifferentData>
	{
		private DifferentData data;

		private IGameObject parent;

		public UIButton buyButton;

		public SpriteBase moneyIcon;

		public SpriteText priceText;

		/// <summary>
		/// Receives the current data on each buy click.
		/// </summary>
		private StoreDifferentElementTransaction buyTransaction = new StoreDifferentElementTransaction();

		private void EnableUseButton()
		{
			// The flag is cleared first so DisableSafeOnEnable does not switch the button back off
			// as it activates.
			this.useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.useButton.gameObject.SetActiveRecursively(true);
			this.useButton.controlIsEnabled = true;
			this.useButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				((ITransactionHolder<IItem>)this.parent).GetTransaction().Transaction(Game.GetInventoryManager().GetOtherManager().GetItem(this.data.GetId()));
			});
		}

		private void DisableUseButton()
		{
			this.useButton.SetValueChangedDelegate(null);
			this.useButton.controlIsEnabled = false;
			// The flag is set so a later recursive activation of a parent leaves the button
			// hidden.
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
				this.buyTransaction.Transaction(this.data);
			});
			// Like DisableBuyButton, this sets the icon and price self-disable flags, here clearing
			// them before the icon and price are re-enabled.
			this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.moneyIcon.gameObject.SetActiveRecursively(true);
			this.priceText.gameObject.SetActiveRecursively(true);
			// Money types other than gold fall back to the silver icon.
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

		public override void Init(DifferentData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			this.nameText.Text = data.GetName();
			this.descriptionText.Text = data.GetDescription();
			this.viewSprite.SetTex(data.GetTexture());
			// Owned entries show their count at full opacity with both buttons hidden; unowned
			// ones show "0" at half opacity with the buy button and price.
			if (Game.GetInventoryManager().GetOtherManager().HasItem(data.GetId()))
			{
				IItem item = Game.GetInventoryManager().GetOtherManager().GetItem(data.GetId());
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
			// Base reset, then both buttons and the price parts are hidden with their self-disable
			// flags set.
			base.Reset();
			this.DisableUseButton();
			this.DisableBuyButton();
		}
	}
}
