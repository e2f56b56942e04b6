/*
 * Shows one bonus entry of the inventory and keeps it in step with the player's stock.
 * BonusInventoryView stores the BonusData, attaches or reuses a PlayerInventoryItemsChangedCount
 * listener, and hands the data plus itself to the nested Controls. Controls fill the name,
 * texture, description and count, then choose between a use button and a buy button. A change
 * event for the same id and item type, or a re-enable of the view, re-runs Controls.Init so the
 * display follows the current count. The use button goes through the view's own transaction, which
 * the view exposes through GetTransaction.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

[AddComponentMenu("Inventory/Bonus Inventory View")]
public class BonusInventoryView : MonoBehaviour, IGameObject, ITransactionHolder<IItem>, IDataView<BonusData>
{
	public BonusInventoryView.Controls controls;

	private BonusData data;

	/// <summary>
	/// Handed out by GetTransaction; a use click calls it with the player's bonus item for this
	/// entry.
	/// </summary>
	private ITransaction<IItem> transaction = new InventoryBonusUseTransaction();

	public BonusData GetData()
	{
		return this.data;
	}

	public void Init(BonusData data)
	{
		// Stored before the listener is registered, so OnInventoryChanged and OnEnable can rebuild
		// the controls from it.
		this.data = data;
		PlayerInventoryItemsChangedCount playerInventoryItemsChangedCount = base.GetComponent<PlayerInventoryItemsChangedCount>();
		// Reuses an existing listener component and adds one only when the object has none.
		if (!playerInventoryItemsChangedCount)
		{
			playerInventoryItemsChangedCount = base.gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
		}
		playerInventoryItemsChangedCount.RegisterAction(new Action<string, int, InventoryItemType>(this.OnInventoryChanged));
		this.controls.Init(data, this);
	}

	private void OnInventoryChanged(string id, int count, InventoryItemType type)
	{
		// The count argument is not read: a matching event just re-runs Init, which asks the bonus
		// manager again. Example: using the last bonus makes HasItem false, so the use button
		// hides and the buy button appears.
		if (this.data != null && this.data.GetInventoryItemType() == type && this.data.GetId() == id)
		{
			this.controls.Init(this.data, this);
		}
	}

	private void OnEnable()
	{
		// data is null until Init runs, so an enable before then leaves the controls alone.
		if (this.data != null)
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
	public class Controls : InventoryViewControls<BonusData>
	{
		private BonusData data;

		private IGameObject parent;

		public UIButton buyButton;

		public SpriteBase moneyIcon;

		public SpriteText priceText;

		/// <summary>
		/// Receives the current data on each buy click.
		/// </summary>
		private StoreBonusElementTransaction buyTransaction = new StoreBonusElementTransaction();

		private void EnableUseButton()
		{
			// The self-disable flag is cleared before activation; if it were still set,
			// DisableSafeOnEnable's OnEnable would switch the button straight back off.
			this.useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.useButton.gameObject.SetActiveRecursively(true);
			this.useButton.controlIsEnabled = true;
			// The closure reads data at click time, so a later Init with other data changes which
			// item is used.
			this.useButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				((ITransactionHolder<IItem>)this.parent).GetTransaction().Transaction(Game.GetInventoryManager().GetBonusManager().GetItem(this.data.GetId()));
			});
		}

		private void DisableUseButton()
		{
			this.useButton.SetValueChangedDelegate(null);
			this.useButton.controlIsEnabled = false;
			// The flag is set before deactivating, so if a parent later activates its children
			// recursively the button hides itself again.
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
			this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
			this.moneyIcon.gameObject.SetActiveRecursively(true);
			this.priceText.gameObject.SetActiveRecursively(true);
			// Any money type other than gold gets the silver texture.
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

		public override void Init(BonusData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			this.nameText.Text = data.GetName();
			this.viewSprite.SetTex(data.GetTexture());
			this.descriptionText.Text = data.GetDescription();
			// Owned: show the count and the use button at full opacity. Not owned: count "0", the
			// buy button with its price, and the picture at half opacity to dim it.
			if (Game.GetInventoryManager().GetBonusManager().HasItem(data.GetId()))
			{
				IItem item = Game.GetInventoryManager().GetBonusManager().GetItem(data.GetId());
				this.countText.Text = item.GetCount().ToString();
				this.EnableUseButton();
				this.DisableBuyButton();
				this.viewSprite.SetMaterialColorAlpha(1f);
			}
			else
			{
				this.countText.Text = "0";
				this.DisableUseButton();
				this.viewSprite.SetMaterialColorAlpha(0.5f);
				this.EnableBuyButton();
			}
		}

		public override void Reset()
		{
			// Base reset first, then both buttons and the price parts are hidden with their
			// self-disable flags set.
			base.Reset();
			this.DisableUseButton();
			this.DisableBuyButton();
		}
	}
}
