/*
 * Shows one item from a friend's wishlist with a gift button that is enabled only while the player
 * owns the item. Which store holds the item depends on its info type. Collection elements and
 * collections are counted in the player collection manager, the two charge types in the
 * inventory's other manager, and ingredients in the ingredient manager. Init adds change handlers
 * that recheck the button whenever those counts change. A click checks the count again, asks for
 * confirmation, then sends one unit to the friend and removes one unit from the player's store.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Network/FriendWall/Friend Wall Wish View")]
public class FriendWallWishView : MonoBehaviour, IGameObject, IDataView<FriendWallWishView.Data> {
	
	/// <summary>
	/// Pairs the wished item with the id of the friend who would receive the gift.
	/// </summary>
	public class Data {
		public ICollectionInfo CollectionInfo { get; set; }
		public long UserId { get; set; }
	}
	
	[System.Serializable]
	public class Controls : BaseViewControls<Data> {
		public SpriteBase icon;
		public UIButton giftButton;
		
		/// <summary>
		/// Controls is a serializable field, not a component, so Unity does not call this. The
		/// outer OnEnable forwards to it.
		/// </summary>
		public void OnEnable()
		{
			UpdateGiftButton();
		}
		
		public void UpdateGiftButton()
		{
			// Data is null until Init runs, and OnEnable can fire before that, so in that case the
			// button is left untouched. An info type outside the five cases also leaves it as it
			// is.
			if(data != null && data.CollectionInfo != null){
			switch(data.CollectionInfo.GetInfoType()){
			// For example, if the player holds 2 of this element, the count 2 is above 0 and the
			// button is enabled. At 0 it is disabled.
			case CollectionInfoType.CollectionElement:
				if(Game.GetPlayerCollectionManager().
				GetCollectionElementsCount(data.CollectionInfo.GetId()) > 0){
					giftButton.controlIsEnabled = true;
				}else{
					giftButton.controlIsEnabled = false;
				}
			break;
			case CollectionInfoType.Collection:
				if(Game.GetPlayerCollectionManager().
				GetCollectionsCount(data.CollectionInfo.GetId()) > 0){
					giftButton.controlIsEnabled = true;
				}else{
					giftButton.controlIsEnabled = false;
				}
			break;
			// Both charge types are counted in the inventory's other manager, unlike collection
			// elements and collections.
			case CollectionInfoType.ChargeElement:
				if(Game.GetInventoryManager().GetOtherManager().
				GetItemCount(data.CollectionInfo.GetId()) > 0){
					giftButton.controlIsEnabled = true;
				}else{
					giftButton.controlIsEnabled = false;
				}
			break;
			case CollectionInfoType.ChargeStoryCollectionElement:
				if(Game.GetInventoryManager().GetOtherManager().
				GetItemCount(data.CollectionInfo.GetId()) > 0){
					giftButton.controlIsEnabled = true;
				}else{
					giftButton.controlIsEnabled = false;
				}
			break;
			case CollectionInfoType.ingredient:
				if(Game.GetInventoryManager().GetIngredientManager().
				GetItemCount(data.CollectionInfo.GetId()) > 0){
					giftButton.controlIsEnabled = true;
				}else{
					giftButton.controlIsEnabled = false;
				}
			break;
			}
			}
		}
		
		public override void Init(Data data, IGameObject parent)
		{
			base.Init(data, parent);
			// CollectionInfo must be non-null here, unlike in UpdateGiftButton, which checks it.
			icon.SetTex(data.CollectionInfo.GetTexture());
			
			// This first check differs from UpdateGiftButton: it checks ownership across collections,
			// elements, other items and ingredients, whatever the info type is. A slot that starts
			// disabled keeps its handler, so UpdateGiftButton can enable it later.
			if(Game.GetPlayerCollectionManager().HasCollectionElement(data.CollectionInfo.GetId()) || 
			Game.GetPlayerCollectionManager().HasCollection(data.CollectionInfo.GetId()) || 
			Game.GetInventoryManager().GetOtherManager().HasItem(data.CollectionInfo.GetId()) ||
			Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0){
			giftButton.EnableButton(OnGiftButton);
			}else{
			giftButton.EnableButton(OnGiftButton);
			giftButton.controlIsEnabled = false;
			}
		}
		
		public override void Reset()
		{
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			// Reset does not clear the stored data; only the icon and the button change.
			giftButton.DisableButton();
		}
		
		private void OnGiftButton(IUIObject btn)
		{
			// The count is read again at click time because the store may have changed since the
			// button was last updated. A zero count, or a type outside the five cases, makes the
			// click do nothing.
			if(data.CollectionInfo != null){
			switch(data.CollectionInfo.GetInfoType()){
			case CollectionInfoType.CollectionElement:
				if(Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.CollectionInfo.GetId()) > 0){
					GiftCollectionElement();
				}
			break;
			case CollectionInfoType.Collection:
				if(Game.GetPlayerCollectionManager().GetCollectionsCount(data.CollectionInfo.GetId()) > 0){
					GiftCollection();
				}
			break;
			case CollectionInfoType.ChargeElement:
				if(Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0){
					GiftChargeElement();
				}
			break;
			case CollectionInfoType.ChargeStoryCollectionElement:
				if(Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0){
					GiftChargeStoryCollectionElement();
				}
			break;
			case CollectionInfoType.ingredient:
				if(Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0){
					GiftIngredient();
				}
			break;
			}
			}
		}
		
		private void GiftCollectionElement()
		{
			// Runs only when the dialog's positive button is chosen. It sends one unit from the
			// player to the friend, then removes one unit from the local collection store.
			System.Action pAct = delegate(){
				Singleton<NetworkManager>.GetSingleton(false).SendGift(
				Game.StorageManager.GetUserManager().GetPlayerId(),
				data.UserId, 
				data.CollectionInfo.GetId(), 1);
				Game.GetPlayerCollectionManager().RemoveCollectionElement(data.CollectionInfo.GetId(), 1);
			};
			InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data{ Title = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			Message = Localization.GetText("gift_message"), 
			PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			NegativeButtonTitle = Localization.GetText("btn_close"), 
			PositiveAction = pAct, 
			NegativeAction = null,
			Icon=data.CollectionInfo.GetTexture()
			};
			InfoIconDialogYesNo.Create(d);
		}
		
		private void GiftCollection()
		{
			// Same flow as GiftCollectionElement, but removes one whole collection from the
			// player's collections.
			System.Action pAct = delegate(){
				Singleton<NetworkManager>.GetSingleton(false).SendGift(
				Game.StorageManager.GetUserManager().GetPlayerId(),
				data.UserId, 
				data.CollectionInfo.GetId(), 1);
				Game.GetPlayerCollectionManager().RemoveCollection(data.CollectionInfo.GetId(), 1);
			};
			InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data{ Title = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			Message = Localization.GetText("gift_message"), 
			PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			NegativeButtonTitle = Localization.GetText("btn_close"), 
			PositiveAction = pAct, 
			NegativeAction = null,
			Icon=data.CollectionInfo.GetTexture()
			};
			
			InfoIconDialogYesNo.Create(d);
		}
		
		private void GiftChargeElement()
		{
			// Same send as above, but the sender id is taken from the network manager's user
			// manager. The unit is removed from the inventory's other manager.
			System.Action pAct = delegate(){
				Singleton<NetworkManager>.GetSingleton(false).SendGift(
				Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId(),
				data.UserId, 
				data.CollectionInfo.GetId(), 1);
				Game.GetInventoryManager().GetOtherManager().RemoveItem(data.CollectionInfo.GetId(), 1);
			};
			InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data{ Title = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			Message = Localization.GetText("gift_message"), 
			PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			NegativeButtonTitle = Localization.GetText("btn_close"), 
			PositiveAction = pAct, 
			NegativeAction = null,
			Icon=data.CollectionInfo.GetTexture()
			};
			InfoIconDialogYesNo.Create(d);
		}
		
		private void GiftChargeStoryCollectionElement()
		{
			// Identical to GiftChargeElement, because the story type shares the other manager's
			// stock.
			System.Action pAct = delegate(){
				Singleton<NetworkManager>.GetSingleton(false).SendGift(
				Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId(),
				data.UserId, 
				data.CollectionInfo.GetId(), 1);
				Game.GetInventoryManager().GetOtherManager().RemoveItem(data.CollectionInfo.GetId(), 1);
			};
			InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data{ Title = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			Message = Localization.GetText("gift_message"), 
			PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			NegativeButtonTitle = Localization.GetText("btn_close"), 
			PositiveAction = pAct, 
			NegativeAction = null,
			Icon = data.CollectionInfo.GetTexture()
			};
			InfoIconDialogYesNo.Create(d);
		}

		private void GiftIngredient()
		{
			// Removes the gifted unit from the ingredient manager instead.
			System.Action pAct = delegate(){
				Singleton<NetworkManager>.GetSingleton(false).SendGift(
				Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId(),
				data.UserId, 
				data.CollectionInfo.GetId(), 1);
				Game.GetInventoryManager().GetIngredientManager().RemoveItem(data.CollectionInfo.GetId(), 1);
			};
			InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data{ Title = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			Message = Localization.GetText("gift_message"), 
			PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"), 
			NegativeButtonTitle = Localization.GetText("btn_close"), 
			PositiveAction = pAct, 
			NegativeAction = null,
			Icon = data.CollectionInfo.GetTexture()
			};
			InfoIconDialogYesNo.Create(d);
		}
	}
	
	public Controls controls;
	
	public void Init(Data data)
	{
		controls.Init(data, this);
		
		// Each handler is added only if missing, so calling Init again on a reused view does not
		// stack duplicate subscriptions.
		if(!GetComponent<PlayerInventoryItemsChangedCount>()){
		gameObject.AddComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryItemCountChanged);
		}
		
		if(!GetComponent<PlayerCollectionChangedHandler>()){
		gameObject.AddComponent<PlayerCollectionChangedHandler>().RegisterAction(OnPlayerCollectionChangedCount);
		}
		
		if(!GetComponent<PlayerCollectionElementCountChangedHandler>()){
		gameObject.AddComponent<PlayerCollectionElementCountChangedHandler>().RegisterAction(OnPlayerCollectionElementChangedCount);
		}

	}
	
	/// <summary>
	/// The changed id, count and type are ignored; any change rechecks this view's own item.
	/// </summary>
	private void OnInventoryItemCountChanged(string iid, int cnt, InventoryItemType iType)
	{
		controls.UpdateGiftButton();
	}
	
	private void OnPlayerCollectionChangedCount(string cid, int cnt)
	{
		controls.UpdateGiftButton();
	}
	
	private void OnPlayerCollectionElementChangedCount(string ceid, int cnt)
	{
		controls.UpdateGiftButton();
	}
	
	public void ResetView()
	{
		controls.Reset();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	/// <summary>
	/// Rechecks the button each time the view is re-enabled, since counts may have changed while it
	/// was hidden.
	/// </summary>
	private void OnEnable()
	{
		controls.OnEnable();
	}
}
