/*
 * Shows a friend's wall: the entries sorted with MessagesComparer, the friend's player frame and
 * wishlist, and buttons to write a message or close. Init fills the controls and subscribes to the
 * WallEntryAddedHandler on the same object. Entries for this wall that arrive later are inserted
 * at the top of the list. Show and Hide run the panel's transitions and register or remove both
 * the window name and a dark backdrop. Hide also destroys the panel when its transition ends.
 */
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Data;
using Veltafen.Network;
using System.Collections.Generic;

[AddComponentMenu("Network/FriendWall/Friend Wall Panel")]
public class FriendWallPanel : Singleton<FriendWallPanel>, IPanel, IGameObject, IHudPanel<Wall> {
	
	public const string PANEL_NAME = "FRIEND_WALL_PANEL";
	
	private Wall initData;
	
	public Controls controls;
	
	[System.Serializable]
	public class Controls : BaseViewControls<Wall> {
		public GameObject wallEntryPrefab;
		public FriendWallWishlist wishlist;
		public UIButton writeMessageButton;
		public WallPlayerFrame playerFrame;
		public UIScrollList list;
		public UIButton closeButton;
		
		public override void Init(Wall data, IGameObject parent)
		{
			base.Init(data, parent);
			
			List<IWallEntry> entries = data.GetEntries();
			MessagesComparer comparer = new MessagesComparer();
			// Sort works in place on the list the wall returned.
			entries.Sort(comparer);
			for(int i = 0; i < entries.Count; i++){
				IUIListObject item = list.CreateItem(wallEntryPrefab);
				item.gameObject.GetComponent<FriendWallEntryView>().Init(entries[i]);
			}
			
			// The wall's id is used as the user id to look up the friend.
			UserData user = Game.StorageManager.GetUserManager().GetUser(data.GetId());
			
			if(user != null){
				wishlist.Init(new FriendWallWishlist.InitData{ UserId = user.GetId(), Wishlist = user.GetWishObjects() });
				playerFrame.Init(user);
			}else{
				wishlist.ResetView();
				playerFrame.ResetView();
			}
			
			writeMessageButton.EnableButton(OnWriteMessageButton);
			closeButton.EnableButton(OnCloseButton);
			
			
			// This later call fills the wishlist again from the network manager's wishlist for the
			// wall id. It therefore decides what the wish views show, including when no user was
			// found above.
			wishlist.Init(new FriendWallWishlist.InitData{ UserId = data.GetId(), Wishlist = Singleton<NetworkManager>.
			GetSingleton(false).GetWishlistManager().GetWishlist(data.GetId()).GetItems() });
		}
		
		public override void Reset()
		{
			list.ClearList(true);
			wishlist.ResetView();
			playerFrame.ResetView();
			writeMessageButton.DisableButton();
		}
		
		private void OnWriteMessageButton(IUIObject btn)
		{
			GameObject msgObj = (GameObject) GameObject.Instantiate(PrefabsHolder.GetSendMessagePanelPrefab(), new Vector3(0, 120, -50), Quaternion.identity);
			
			msgObj.GetComponent<SendMessagePanel>().Init(Game.StorageManager.GetUserManager().GetUser(data.GetId()));
			msgObj.GetComponent<SendMessagePanel>().Show(null);
		}
		
		private void OnCloseButton(IUIObject btn)
		{
			parent.GetGameObject().GetComponent<FriendWallPanel>().Hide(null);
		}
		
		public void AddWallEntry(IWallEntry we)
		{
			if(we != null){
			if(we.GetWallId() == data.GetId()){
				// Index 0 puts the new entry at the top, and entries for other walls are ignored.
				IUIListObject item = list.CreateItem(wallEntryPrefab, 0);
				if(item == null)
					Debug.LogError("obj null");
				if(item.gameObject.GetComponent<FriendWallEntryView>() == null)
					Debug.LogError("wall entry view null");
				
				item.gameObject.GetComponent<FriendWallEntryView>().Init(we);
				}
			}else{
				Debug.LogError("wall entry null, message not addded");
			}
		}
	}
	
	private DarkTextureManager dark = new DarkTextureManager();
	
	public void Init(Wall initData)
	{
		this.initData = initData;
		controls.Init(initData, this);
		// Needs a WallEntryAddedHandler already on this object, because GetComponent does not add
		// one.
		GetComponent<WallEntryAddedHandler>().RegisterAction(OnWallEntryAdded, OnWallEntryAddedFail);
	}
	
	public void Show(System.Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);
		// The backdrop is placed at the panel's z plus one, centred by StandardPositions.
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
		
		GetComponent<UIPanel>().AddTempTransitionDelegate(
		delegate( UIPanelBase p, EZTransition t){
			if(completeAction != null) completeAction();
		});
		
		if(Singleton<SoundManager>.GetSingleton(false)){
			Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
		}
		
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	public void Hide(System.Action<object> completeAction)
	{
		// The delegate is attached before the transition starts so it runs when that transition
		// ends. Cleanup and destruction of the panel wait for it.
		GetComponent<UIPanel>().AddTempTransitionDelegate(
		delegate( UIPanelBase p, EZTransition t){
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			if(completeAction != null)completeAction(null);
			Destroy(gameObject);
		});
		
		if(Singleton<SoundManager>.GetSingleton(false)){
			Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
		}
		
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	
	private void OnWallEntryAdded(IWallEntry we)
	{
		controls.AddWallEntry(we);
	}
	
	private void OnWallEntryAddedFail()
	{
		
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
}
