/*
 * Shows one gift in a slot and lets the player take it. Init fills the gift name and icon, the
 * sender's avatar and name, and enables the take button, while Reset blanks the slot and disables
 * the button. Taking a gift asks for confirmation, then credits and saves the item locally, resets
 * the slot and sends the take request behind a waiting overlay. The gift is removed from the
 * shared GiftManager and the panel count is refreshed right after the request is sent, without
 * waiting for the server.
 */
using Veltafen.DataResources;
using Veltafen.Network;
using System;
using UnityEngine;

[AddComponentMenu("Network/Gift/Gift View")]
public class GiftView : MonoBehaviour, IGameObject, IDataView<GiftData>
{
	public GiftView.Controls controls;

	public void Init (GiftData data)
	{
		this.controls.Init (data, (IGameObject)this);
	}

	public void ResetView ()
	{
		this.controls.Reset ();
	}

	public GameObject GetGameObject ()
	{
		return this.gameObject;
	}

	/// <summary>
	/// Only the widget references are cleared; the controls object itself is kept.
	/// </summary>
	private void OnDestroy ()
	{
		UnityEngine.Debug.Log ((object)"OnDestroy GiftView");
		controls.giftName = null;
		controls.giftIcon = null;
		controls.senderIcon = null;
		controls.takeButton = null;
		controls.senderName = null;
	}
	[Serializable]
	public class Controls : BaseViewControls<GiftData>
	{
		public SpriteText giftName;
		public SpriteBase giftIcon;
		public SpriteBase senderIcon;
		public UIButton takeButton;
		public SpriteText senderName;

		public override void Init (GiftData data, IGameObject parent)
		{
			base.Init (data, parent);
			// If the gift's item did not resolve, only the base data is stored: the widgets keep
			// whatever they showed and the take button is not enabled here.
			if (data.GetItem () != null) {
				this.giftName.Text = data.GetItem ().GetName ();
				this.giftIcon.SetTex (data.GetItem ().GetTexture ());
				var user = Singleton<NetworkManager>.GetSingleton ().GetUserManager ().GetUser (data.GetSenderId ());
				if (user != null) {
					// The avatar comes from the sender's avatar id; an unknown sender gets a fixed
					// texture from the avatar manager instead.
					senderIcon.SetTex (Res.GetAvaManager ().GetGiftTexture (user.GetAvatarId ()));					
				} else {
					UnityEngine.Debug.Log("sender: " + data.GetSenderId() + " is null ");
					senderIcon.SetTex (Res.GetAvaManager ().GetTexture (2));
				}

				takeButton.EnableButton (OnTake);
				var userId = data.GetSenderId();
				var u = Singleton<NetworkManager>.GetSingleton().GetUserManager().GetUser(userId);
				if (u != null) {
					senderName.Text = u.GetName();
				} else {
					// A sender the user manager does not know is shown as "Developer".
					senderName.Text = "Developer";
				}
			}
		}

		public override void Reset () {
			this.giftName.Text = string.Empty;
			this.giftIcon.SetTex (TexturesHolder.GetTransparentTexture ());
			this.senderIcon.SetTex (TexturesHolder.GetTransparentTexture ());
			this.takeButton.DisableButton();
			this.senderName.Text = string.Empty;
		}

		private void OnTake(IUIObject btn) {
			if (this.data != null) {
				var item = this.data.GetItem();
				if (item != null) {
				  Action<object> positive = t => {
				  	// Each item type is credited to its own manager and saved at once; types not
				  	// listed are neither credited nor saved.
				  	if (item.GetInfoType() == CollectionInfoType.CollectionElement) {
				  		Game.GetPlayerCollectionManager().AddCollectionElement(item.GetId(), 1);
				  		Game.GetPlayerCollectionManager().Save();
				  	} else if (item.GetInfoType() == CollectionInfoType.Collection) {
				  		// A collection gift adds both the collection and a collection element with
				  		// the same id.
				  		Game.GetPlayerCollectionManager().AddCollection(item.GetId(), 1);
						Game.GetPlayerCollectionManager().AddCollectionElement(item.GetId(), 1);
				  		Game.GetPlayerCollectionManager().Save();
				  	} else if (item.GetInfoType() == CollectionInfoType.ChargeElement) {
						Game.GetInventoryManager().GetOtherManager().AddItem(item.GetId(), 1);
				  		Game.GetInventoryManager().Save();
					} else if (item.GetInfoType() == CollectionInfoType.ChargeStoryCollectionElement) {
						Game.GetInventoryManager().GetOtherManager().AddItem(item.GetId(), 1);
				  		Game.GetInventoryManager().Save();
					} else if (item.GetInfoType() == CollectionInfoType.ingredient) {
						Game.GetInventoryManager().GetIngredientManager().AddItem(item.GetId(), 1);
				  		Game.GetInventoryManager().Save();
					}

					Game.GetPlayer().GetGameCountersManager().Save();
					
				  	// Reset disables the take button, so this slot cannot start a second take
				  	// while the request is pending.
				  	this.Reset();
							
				  	var waitObj = (GameObject)UnityEngine.Object.Instantiate ((UnityEngine.Object)PrefabsHolder.GetWaitOperationObjectPrefab (), new Vector3 (0.0f, 0f, -100f),
				  	                                                          Quaternion.identity);
					// Both outcomes only close the overlay; the credits saved above stay in place
					// if the request fails.
					waitObj.AddComponent<TakeGiftHandler>().RegisterAction(d => {
						waitObj.GetComponent<WaitOperationObject>().OnSuccess();
					}, c => {
				  	    waitObj.GetComponent<WaitOperationObject>().OnFail();
				  	});
				  	waitObj.GetComponent<WaitOperationObject>().Init(null, null, null, 60f);
				  	Singleton<NetworkManager>.GetSingleton().TakeGift(data)
				  	   ;		
				  	// Removes every entry with this id from the shared list.
				  	Singleton<NetworkManager>.GetSingleton().GetGiftManager().RemoveGift(data.GetId())
				  	   ;
					Game.GetGameCountersManager().IncreaseCounter("AC_RECEIVE_N_GIFTS", 1);
					
					// The count is read after the removal, so 4 gifts become 3 on screen.
					if (Singleton<GiftPanel>.GetSingleton (false)) {
						Singleton<GiftPanel>.GetSingleton (false).UpdateGiftCountText (Singleton<NetworkManager>.GetSingleton ().GetGiftManager ().GetGifts ().Count);
					}

			     };
					
				  var dialogData = new ConfirmDialog.InitData();
				  dialogData.DialogTitle = Localization.GetText("take_gift_confirm_dlg_text");
				  dialogData.DialogText = Localization.GetText("take_gift_confirm_dlg_title");
				  dialogData.DialogType = ConfirmDialog.DialogType.TakeGift;
				  dialogData.DialogImage = item.GetTexture();
				  dialogData.PositiveAction = positive;
				  dialogData.NegativeAction = null;
				  ConfirmDialog.ShowDialog(dialogData);
				}
			}
		}
	}
}
