/*
 * Shows the player's online wishlist in a fixed row of slots, each with an icon and a delete
 * button, plus a share button that posts the list. Init fills the slots from the list data.
 * ResetView clears the slots, moves them aside, hides sharing and shows a connection message.
 * Deleting a slot, or adding from an ingredient view, writes the list and calls Init on the
 * singleton again to redraw.
 */
using Veltafen.DataResources;
using UnityEngine;
using Veltafen.Network;

public class AlchemyWishView : MonoBehaviour {
	[SerializeField] private SpriteBase icon;
	[SerializeField] private UIButton deleteButton;
	
	private ICollectionInfo data;
	
	public void Init(ICollectionInfo data) {
		this.data = data;
		GameController.GetSingleton().SetTexture(icon, data.GetTexture());
		
		deleteButton.controlIsEnabled = true;
		deleteButton.SetValueChangedDelegate(btn => {
			// Removes this item from the player's wishlist, writes it, and then redraws every slot
			// from the updated list.
			NetworkManager.GetSingleton().GetWishlistManager().Remove(Game.StorageManager.GetUserManager().GetPlayerId(), data.GetId());
			NetworkManager.GetSingleton().WriteWishlist(Game.StorageManager.GetUserManager().GetPlayerId());
			AlchemyWishlist.GetSingleton().Init(NetworkManager.GetSingleton().GetWishlistManager().GetWishlist(Game.StorageManager.GetUserManager().GetPlayerId()));
		});
	}
	
	/// <summary>
	/// Leaves the slot with a transparent icon and a disabled delete button that has no handler.
	/// </summary>
	public void ResetView() {
		data = null;
		GameController.GetSingleton().SetTexture(icon, TexturesHolder.GetTransparentTexture());
		deleteButton.SetValueChangedDelegate(null);
		deleteButton.controlIsEnabled = false;
	}
}

public class AlchemyWishlist : Singleton<AlchemyWishlist> {
	[SerializeField] private AlchemyWishView[] views;
	[SerializeField] private UIButton shareButton;

	[SerializeField] private SpriteText verifyMessageText;
	
	private WishlistData wishlist;
	private bool viewsDisplaced;

	void OnEnable() {
		GetComponent<FacebookHandler>().RegisterAction(OnWishlistShared);
	}

	/// <summary>
	/// Reacts only to a wishlist share tagged with the same WISHLIST key that OnShareButton posts,
	/// and closes the open AlchemyPanel.
	/// </summary>
	void OnWishlistShared(FacebookController.SocialAction socialAction, string actionKey) {
		if (socialAction == FacebookController.SocialAction.SHARE_WISHLIST && actionKey == "WISHLIST") {
			SceneUtils.FindObjectOfType<AlchemyPanel>().Hide(null);
		}		
	}
	
	public void Init(WishlistData wishlist) {
		this.wishlist = wishlist;
		var items = wishlist.GetItems();
		// Slots fill in list order and leftover slots are reset: 2 items in 3 slots fill slots 0
		// and 1 and clear slot 2.
		for (int i = 0; i < views.Length; i++) {
			if (viewsDisplaced) {
				views[i].transform.Translate(new Vector3(0, 0, -200));
			}
			if (i < items.Count) {
				views[i].Init(items[i]);
			} else {
				views[i].ResetView();
			}
		}

		// The flag is cleared only after the loop, so every slot has moved before the flag
		// changes.
		viewsDisplaced = false;
		verifyMessageText.Text = string.Empty;
		shareButton.Hide(false);
		shareButton.controlIsEnabled = true;
		shareButton.SetValueChangedDelegate(OnShareButton);
	}
	
	public void ResetView() {
		foreach (var view in views) {
			view.ResetView();
			// Pushes each slot 200 along z once; Init moves it back.
			if (!viewsDisplaced) {
				view.transform.Translate(new Vector3(0, 0, 200));
			}
		}
		viewsDisplaced = true;
		
		shareButton.controlIsEnabled = false;
        shareButton.SetValueChangedDelegate(null);
		shareButton.Hide(true);

		verifyMessageText.Text = Localization.GetText("verify_internet_connection");
	}
	
	private void OnShareButton(IUIObject btn) {
		if (!Game.GetGameState().IsInputLocked()) {
			if (XCODE.GetSingleton().IsInternetReachable()) {
				// Posts only when the list has items, with %items% in the localized text replaced
				// by the list's request string.
				if (wishlist.GetItems().Count > 0) {
					var shareText = TextUtils.ReplaceVar(Localization.GetText("wishlist_facebook_request"), "%items%", wishlist.GetFacebookRequestString());
					FacebookController.GetSingleton().PostWishlistWithKey(shareText, "WISHLIST");
				}
			}
			else {
				HUDPanel.GetSingleton().ShowInternetConnectionError();
			}
		}
	}
}
