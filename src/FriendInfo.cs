/*
 * Shows a friend's avatar, level and name, and opens that friend's wall on request. Pressing the
 * wall button creates a wait object and hooks a WallReceivedHandler on the owning object to report
 * success or failure to it. It then asks the network manager to read the wall. The load action
 * handed to the wait object builds and shows a FriendWallPanel when the wall manager holds the
 * wall.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Network;
using Veltafen.Data;

public class FriendInfo : MonoBehaviour, IGameObject, IDataView<UserData> {
	
	[Serializable]
	public class Controls : IViewControls<UserData> {
		
		public SpriteBase icon;
		public SpriteText level;
		public SpriteText name;
		public UIButton viewWallButton;
	
		private UserData data;
		private IGameObject parent;
		private WaitOperationObject op;
	
		public void Init(UserData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			
			icon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
			level.Text = data.GetLevel().ToString();
			name.Text = data.GetName();
			viewWallButton.SetValueChangedDelegate(OnViewWallButton);
		}
	
		public void Reset()
		{
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			level.Text = string.Empty;
			name.Text = string.Empty;
		}
		
		private void OnViewWallButton(IUIObject btn)
		{	
			// This is only handed to the wait object. If the wall manager has no wall for the
			// friend's id, nothing is shown.
			System.Action loadAct = delegate() {
			Wall w = Singleton<NetworkManager>.GetSingleton(false).GetWallManager().GetWall(data.GetId());
			if(w != null){
				GameObject wallObj = (GameObject) GameObject.
				Instantiate(PrefabsHolder.GetFriendWallPanelPrefab(), new Vector3(0, 120, -40), Quaternion.identity);
				wallObj.GetComponent<FriendWallPanel>().Init(w);
				wallObj.GetComponent<FriendWallPanel>().Show(null);
			}
			};
		
		GameObject wO = 
		(GameObject) GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -200), Quaternion.identity);
		op = wO.GetComponent<WaitOperationObject>();
		
			// The handler is added only if missing, so later clicks reuse the same component.
			if(!parent.GetGameObject().GetComponent<WallReceivedHandler>()){
			parent.GetGameObject().AddComponent<WallReceivedHandler>();
			}
			
		parent.GetGameObject().GetComponent<WallReceivedHandler>().
		RegisterAction(delegate(Wall w) {
			// The wait object may already be destroyed by the time the result arrives. A destroyed
			// Unity object tests false, so the callback then does nothing.
			if(op){
			op.OnSuccess();
			}
		}, 
		delegate() {
			if(op){
			op.OnFail();
			}
		});
		
		op.Init(loadAct, null, null, 30);
		
		Singleton<NetworkManager>.GetSingleton(false).ReadWall(data.GetId());
		}
	}
	
	public Controls controls;
	
	public void Init(UserData data)
	{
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
