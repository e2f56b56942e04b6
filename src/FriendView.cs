/*
 * Shows one friend's name, level and avatar as a button that asks this friend for the element
 * currently chosen in the AskFriendPanel. A click must pass four guards before it opens a
 * confirmation dialog. Confirming creates a wait object whose RequestSendedHandler reports the
 * send result. It then sends the request from the player to this friend, carrying the element's id
 * and a localized message.
 */
using UnityEngine;
using Veltafen.Data;
using Veltafen.DataResources;

public class FriendView : MonoBehaviour, IGameObject, IDataView<UserData> {
	
	[System.Serializable]
	public class Controls : BaseViewControls<UserData> {
		public SpriteText nameText;
		public SpriteText levelText;
		public SpriteBase icon;
		
		
		public override void Init(UserData data, IGameObject parent)
		{
			base.Init(data, parent);
			nameText.Text = data.GetName();
			levelText.Text = data.GetLevel().ToString();
			icon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
			// The whole view object carries the UIButton, so the click handler is set on the
			// parent rather than on a child control.
			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(OnAsk);
		}
		
		public override void Reset()
		{
			nameText.Text = string.Empty;
			levelText.Text = string.Empty;
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			// Reset can run without a parent set, and in that case the check skips clearing the
			// button delegate.
			if(parent != null)
			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(null);
		}
		
		private void OnAsk(IUIObject btn)
		{
			// The ask goes ahead only when the panel exists, the player is initialized, the panel
			// is not mid-transition, and no WaitOperationObject exists anywhere in the scene. That
			// last guard blocks a second ask while any operation is pending.
			if(Singleton<AskFriendPanel>.GetSingleton(false) && Game.StorageManager.PlayerInitialized() && SceneUtils.FindObjectsOfType<WaitOperationObject>().Length == 0 && 
				!Singleton<AskFriendPanel>.GetSingleton(false).GetComponent<UIPanel>().IsTransitioning){
				System.Action<object> pAct = delegate(object t) { 
				
					GameObject wO = (GameObject) GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, -100), Quaternion.identity);
					WaitOperationObject op = wO.GetComponent<WaitOperationObject>();
					
					wO.AddComponent<RequestSendedHandler>().RegisterAction(
					delegate(RequestSendedHandler.RequestData reqData) {
						op.OnSuccess();
					}, 
					delegate(int code) {
						op.OnFail();
					});
						
					op.Init(null, null, null, 30);
					
					// The panel can be gone by the time the dialog is confirmed, so it is looked
					// up again before its element is read.
					if(Singleton<AskFriendPanel>.GetSingleton(false)){
					
					string message = TextUtils.ReplaceVar(Localization.GetText("s4_give_me_element"), "%element%", Singleton<AskFriendPanel>.GetSingleton(false).GetElement().GetName());
					Debug.Log(message);
					Singleton<NetworkManager>.GetSingleton(false).SendRequest(data.GetId(), Game.StorageManager.GetUserManager().GetPlayerId(), message, Singleton<AskFriendPanel>.GetSingleton(false).GetElement().GetId());
						
					}else{
						Debug.Log("AskFriendPanel already is null");
					}
					
				};
				System.Action<object> nAct = null;
				string msg = TextUtils.ReplaceVars(Localization.GetText("s4_user_request"), 
				new string[]{ "%element%", "%user%" }, 
				new string[]{ Singleton<AskFriendPanel>.GetSingleton(false).GetElement().GetName(), data.GetName() });
				
				ConfirmDialog.InitData dialogData = new ConfirmDialog.InitData { DialogTitle = Localization.GetText("s4_request_confirmation"), 
				DialogText = msg, 
				DialogType = ConfirmDialog.DialogType.Ask, 
				DialogImage = Singleton<AskFriendPanel>.GetSingleton(false).GetElement().GetTexture(),
				PositiveAction = pAct,
				NegativeAction = nAct
				};
				ConfirmDialog.ShowDialog(dialogData);
				}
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
