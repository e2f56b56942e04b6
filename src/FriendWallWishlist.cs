/*
 * Fills a fixed set of FriendWallWishView slots from a user's wishlist in order, giving each slot
 * the recipient's user id. The init data is kept for GetInitData.
 */
using UnityEngine;
using Veltafen.DataResources;
using System.Collections.Generic;

[AddComponentMenu("Network/FriendWall/Friend Wall Wishlist")]
public class FriendWallWishlist : Singleton<FriendWallWishlist>, IGameObject, IDataView<FriendWallWishlist.InitData> {
	
	public class InitData {
		public long UserId { get; set; }
		public List<ICollectionInfo> Wishlist { get; set; }
	}
	
	[System.Serializable]
	public class Controls : BaseViewControls<InitData> {
		public FriendWallWishView[] views;
		
		public override void Init(InitData data, IGameObject parent)
		{
			base.Init(data, parent);
			for(int i = 0; i < views.Length; i++){
				// Wishlist must be non-null. With four slots and a two-item list, slots 2 and 3
				// are reset, and items beyond the slot count are not shown.
				if(i < data.Wishlist.Count){
					views[i].Init(new FriendWallWishView.Data { CollectionInfo = data.Wishlist[i], UserId = data.UserId });
				}else{
					views[i].ResetView();
				}
			}
		}
		
		public override void Reset()
		{
			for(int i = 0; i < views.Length; i++){
				views[i].ResetView();
			}
		}
	}
	
	public FriendWallWishlist.Controls controls;
	private FriendWallWishlist.InitData initData;
	
	
	public FriendWallWishlist.InitData GetInitData()
	{
		return initData;
	}
	
	public void Init(InitData data)
	{
		this.initData = data;
		controls.Init(data, this);
	}
	
	public void ResetView()
	{
		controls.Reset();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
