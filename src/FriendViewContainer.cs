/*
 * Fills a friend row: the FriendInfo part, one FriendWishFrame per wished item, and a delete
 * button. Deleting asks for confirmation first. It then tells the server, removes the friend from
 * the server user manager and has the FriendsPanel update its list for that id.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Data;

public class FriendViewContainer : MonoBehaviour, IGameObject, IDataView<UserData> {
	
	[Serializable]
	public class Controls : IViewControls<UserData> {
		public FriendInfo friendInfo;
		public FriendWishFrame[] wishFrames;
		public UIButton deleteFriendButton;
		
		private UserData data;
		private IGameObject parent;
		
		public void Init(UserData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			
			friendInfo.Init(data);
			
			var wishes = data.GetWishObjects();
			
			Debug.Log("init wish view for user: " + data.GetId() + ",  wish count: " + wishes.Count);
			
			// Wishes are paired with frames by index, and frames past the wish count are reset.
			// With three frames and two wishes, frames 0 and 1 get wishes and frame 2 is cleared.
			// Wishes past the frame count are not shown.
			for(int i = 0; i < wishFrames.Length; i++){
				if(i < wishes.Count){
					wishFrames[i].Init(new FriendWishFrame.Data { UserId = data.GetId(), CollectionInfo = wishes[i] });
				}else{
					wishFrames[i].ResetView();
				}
			}
			
			deleteFriendButton.EnableButton(OnDeleteFriend);
			
		}

		public void Reset()
		{
			friendInfo.ResetView();
			foreach(var w in wishFrames){
				w.ResetView();
			}
		}
		
		private void OnDeleteFriend(IUIObject btn)
		{
			string text = TextUtils.ReplaceVar(Localization.GetText("delete_friend_message"), "%friend%", data.GetName());
			System.Action pAct = delegate() {
				Singleton<NetworkManager>.GetSingleton(false).DeleteFriend(Singleton<NetworkManager>.
				GetSingleton(false).GetUserManager().GetPlayerId(),
				data.GetId());
				Singleton<NetworkManager>.GetSingleton(false).GetServerUserManager().DeleteFriend(data.GetId());
				Singleton<FriendsPanel>.GetSingleton(false).UpdateList(data.GetId());
			};
			ActionMessageBoxPanel.Data d = new ActionMessageBoxPanel.Data{ DialogText = text, 
			PositiveButtonTitle = Localization.GetText("btn_delete"), 
			NegativeButtonTitle = Localization.GetText("btn_close"), 
			PositiveAction = pAct, 
			NegativeAction = null };
			ActionMessageBoxPanel.Create(d);
		}
	}
	
	public Controls controls;
	/// <summary>
	/// Kept on the component so GetData can return the row's user, since the copy in Controls is
	/// private.
	/// </summary>
	private UserData data;
	
	public UserData GetData()
	{
		return data;
	}
	
	public void Init(UserData data)
	{
		this.data = data;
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
