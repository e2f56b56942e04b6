/*
 * Shows the player's wishlist in a fixed set of slots, with a share button. Init fills slot i from
 * item i and resets the slots beyond the item count. ResetView clears every slot, shows a
 * verify-connection message, then moves the slots away and hides the share button. Sharing posts a
 * localised request built from the list under the key "WISHLIST". When the FacebookHandler reports
 * SHARE_WISHLIST with that key, the collection panel is hidden.
 */
using UnityEngine;
using Veltafen.DataResources;
using System.Collections.Generic;
using System;

[AddComponentMenu("Game/Collection/Collection Wishlist")]
public class CollectionWishlist : Singleton<CollectionWishlist>, IGameObject, IDataView<Veltafen.Network.WishlistData>
{
	[System.Serializable]
	public class Controls : IViewControls<Veltafen.Network.WishlistData>
	{
		public CollectionWishView[] views;
		public UIButton shareButton;
		
		[UnityEngine.SerializeField]
		private SpriteText verifyMessageText;
		
		private Veltafen.Network.WishlistData data;
		private IGameObject parent;
		
		public void Init(Veltafen.Network.WishlistData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;

			List<ICollectionInfo> items = data.GetItems();
			// With 3 views and 2 items, views 0 and 1 show items 0 and 1 and view 2 is reset;
			// items beyond the view count are not shown.
			for(int i = 0; i < views.Length; i++) {
				if(i < items.Count) {
					Debug.Log("init data with item: " + items[i].GetId());
					views[i].Init(new CollectionWishView.InitData { UserId = data.GetUserId(), Element = items[i] } );
				} else {
					views[i].ResetView();
				}
			}
			verifyMessageText.Text = string.Empty;
			shareButton.SetValueChangedDelegate(OnShareButton);
		}
		
		public void Reset()
		{
			for(int i = 0; i < views.Length; i++) {
				views[i].ResetView();
			}
			shareButton.SetValueChangedDelegate(null);
			verifyMessageText.Text = Localization.GetText("verify_internet_connection");
		}
		
		public void HideControls()
		{
			for(int i = 0; i < views.Length; i++) {
				// Moves each slot 200 units along its local z axis; each call adds another 200.
				views[i].gameObject.transform.Translate(new Vector3(0, 0, 200));
			}
			shareButton.Hide(true);
		}
		
		private void OnShareButton(IUIObject btn)
		{
			if(Singleton<XCODE>.GetSingleton(false).IsInternetReachable()) {
				if(data != null) {
					// The %items% placeholder in the localised text is replaced by the wishlist's
					// request string.
					string text = TextUtils.ReplaceVar(Localization.GetText("wishlist_facebook_request"), "%items%", data.GetFacebookRequestString());
					Singleton<FacebookController>.GetSingleton(false).PostWishlistWithKey(text, "WISHLIST");
				}
			} else {
				Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError();
			}
		}
	}
	
	public Controls controls;
	
	private void OnEnable()
	{
		// Registers on every enable, using the FacebookHandler that must sit on the same object.
		GetComponent<FacebookHandler>().RegisterAction(OnWishlistShared);
	}
	
	private void OnWishlistShared(FacebookController.SocialAction socialAction, string actionKey)
	{
		if(socialAction == FacebookController.SocialAction.SHARE_WISHLIST && actionKey == "WISHLIST") {
			Singleton<CollectionPanel>.GetSingleton(false).Hide(null);
		}
	}
	
	public void Init(Veltafen.Network.WishlistData data)
	{
		controls.Init(data, this);
	}
	
	public void ResetView()
	{
		controls.Reset();
		controls.HideControls();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
