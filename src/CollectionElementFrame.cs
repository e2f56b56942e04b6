/*
 * Shows one collection element: its name, how many the player owns and its texture, drawn at half
 * alpha when the player lacks it. The component's Init caches the element and registers with a
 * count-changed handler on the same object, and each change for this element's id re-runs
 * Controls.Init, so the view refreshes in place. When network features are on, the add button
 * leads to the wishlist and the gift button to the gift panel. Reset rebinds both buttons so that
 * they only show error messages. Animate plays a scale pulse and a particle burst on the sprite.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Game/Collection/Collection Element Frame")]
public class CollectionElementFrame : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.CollectionElementData>
{
	[System.Serializable]
	public class Controls
	{
		private Veltafen.DataResources.CollectionElementData data;
		private IGameObject parent;
		
		public SpriteText nameText;
		public SpriteText countText;
		public UIButton addButton;
		public UIButton giftButton;
		public SpriteBase viewSprite;
		
		public void Init(Veltafen.DataResources.CollectionElementData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			
			nameText.Text = data.GetName();
			countText.Text = Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.GetId()).ToString();
			viewSprite.SetTex(data.GetTexture());
			
			// Owned and missing elements get the same grey tint; only alpha differs, 1.0 when
			// owned and 0.5 when not.
			if(Game.GetPlayerCollectionManager().HasCollectionElement(data.GetId())) {
				viewSprite.renderer.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, 1.0f));
			} else {
				viewSprite.renderer.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, 0.5f));
			}
			
			// Button delegates are set only when network features are enabled; otherwise the
			// buttons keep whatever delegate they already had.
			if( CrSettings.EnableNetworkFeature ) {
				addButton.SetValueChangedDelegate(OnAddButton);
				giftButton.SetValueChangedDelegate(OnGiftButton);
			}
		}
		
		public void Reset()
		{
			data = null;
			nameText.Text = string.Empty;
			countText.Text = string.Empty;
			viewSprite.Clear();
			
			if( CrSettings.EnableNetworkFeature ) {
				addButton.SetValueChangedDelegate( delegate(IUIObject btn) { Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError(); } );
				giftButton.SetValueChangedDelegate( delegate(IUIObject btn) { MessageBoxPanel.Data data = new MessageBoxPanel.Data { Message = Localization.GetText("s6_gift_error"), PositiveButtonTitle = Localization.GetText("btn_close"), PositiveButtonAction = null }; MessageBoxPanel.Create(data); } );
			}
		}
		
		private void OnAddButton(IUIObject btn)
		{
			// Adding needs an initialised player and a reachable internet connection. The element
			// is added only if the player's wishlist is not full and does not already hold it. The
			// list is then written, and the wishlist singleton is re-initialised so it shows the
			// new entry.
			if(Game.StorageManager.PlayerInitialized() && Singleton<XCODE>.GetSingleton(false).IsInternetReachable()) {
				Veltafen.Network.WishlistManager manager = Singleton<NetworkManager>.GetSingleton(false).GetWishlistManager();
				if(manager.IsNotFull(Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId())&&
				   !manager.ContainsElement(Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId(), data.GetId())) {
					manager.Add(Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId(), data.GetId());
					Singleton<NetworkManager>.GetSingleton(false).WriteWishlist(Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId());
					Singleton<CollectionWishlist>.GetSingleton(false).Init(manager.GetWishlist(Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId()));
				}
			} else {
				Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError();
			}
		}
		
		private void OnGiftButton(IUIObject btn)
		{
			if(Game.StorageManager.PlayerInitialized() && Singleton<XCODE>.GetSingleton(false).IsInternetReachable()) {
				// The gift panel opens only when no panel of that name is registered in the window
				// state and the player owns at least one of this element; otherwise the click does
				// nothing.
				if(!Game.GetWindowState().ExistWindow("GIFT_FRIENDS_PANEL")) {
					if(Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.GetId()) > 0) {
				    	// The panel receives the friends list, this element and the player's
				    	// current owned count for it.
				    	GameObject panelGo = Instantiate(PrefabsHolder.GetGiftFriendsPanel(), new Vector3(0, 120, -35), Quaternion.identity) as GameObject;
						GiftFriendsPanel.InitData initData = 
							new GiftFriendsPanel.InitData { Friends = Singleton<NetworkManager>.GetSingleton(false).GetServerUserManager().GetFriends(), Element = data,
								ElementCount = Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.GetId()) 
							};
						panelGo.GetComponent<GiftFriendsPanel>().Init(initData);
						panelGo.GetComponent<GiftFriendsPanel>().Show(null);
					}
				}
			} else {
				MessageBoxPanel.Data data = new MessageBoxPanel.Data { Message = Localization.GetText("s6_gift_error"), PositiveButtonTitle = Localization.GetText("btn_close"), PositiveButtonAction = null };
				MessageBoxPanel.Create(data);
			}
		}
	}
	
	public Controls controls;
	private PlayerCollectionElementCountChangedHandler elementChangedHandler;
	private Veltafen.DataResources.CollectionElementData elementData;
	
	public void Init(Veltafen.DataResources.CollectionElementData data)
	{
		elementData = data;
		// Init can run more than once on the same object, so the existing handler component is
		// looked up before a new one is added.
		elementChangedHandler = GetComponent<PlayerCollectionElementCountChangedHandler>();
		if(!elementChangedHandler) {
			elementChangedHandler = gameObject.AddComponent<PlayerCollectionElementCountChangedHandler>();
		}
		elementChangedHandler.RegisterAction(OnElementChangedCount);
		controls.Init(data, this);
	}
	
	/// <summary>
	/// The handler reports changes for every element, so only changes whose id matches the cached
	/// element cause a refresh.
	/// </summary>
	private void OnElementChangedCount(string id, int count)
	{
		if(elementData != null) {
			if(elementData.GetId() == id) {
				controls.Init(elementData, this);
			}
		}
	}
	
	public void Animate(Action completeAction)
	{
		ChargeCollectionAnimatable animatable = controls.viewSprite.GetComponent<ChargeCollectionAnimatable>();
		if(!animatable) {
			animatable = controls.viewSprite.gameObject.AddComponent<ChargeCollectionAnimatable>();
		}
		// The start and end scales are both the sprite's current local scale, over 0.3 seconds;
		// completeAction is handed to the animatable.
		animatable.Animate(controls.viewSprite.transform.localScale, controls.viewSprite.transform.localScale, 0.3f, completeAction);
		// A fresh particle object is created on each call and destroyed in Emit's completion
		// callback.
		GameObject particlesGo = Instantiate(PrefabsHolder.GetChargeParticlesEffectPrefab()) as GameObject;
		particlesGo.AddComponent<ChargeParticlesEffect>();
		particlesGo.GetComponent<ChargeParticlesEffect>().Init(new ChargeParticlesEffect.InitData { Radius = 100.0f, Number = 50, Speed = 80.0f, 
			LifeTime = 1.0f, Color = Color.red, Center = controls.viewSprite.transform.position - Vector3.forward, Size = 40.0f });
		particlesGo.GetComponent<ChargeParticlesEffect>().Emit(delegate() {
			Destroy(particlesGo);
		});
	}
	
	private void OnDisable()
	{
		// A pulse interrupted by disabling could leave the sprite resized, so any running
		// animation is stopped and the scale is restored to one.
		if(controls.viewSprite && controls.viewSprite.gameObject) {
			if(controls.viewSprite.animation) {
				controls.viewSprite.animation.Stop();
			}
			controls.viewSprite.transform.localScale = Vector3.one;
		}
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
