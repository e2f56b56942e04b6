/*
 * Shows one charge ingredient inside the info panel: name, icon, a localized have/need line,
 * wishlist and ask-friends buttons, and a select view of ways to get it. Init stores the data,
 * builds the nested Controls and then subscribes to inventory changes. After that, changes to this
 * ingredient refresh only the have/need line. RequireComponent guarantees the listener component,
 * so GetComponent in Init finds it.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Network;

/// <summary>
/// Отображение элемента charge
/// </summary>
[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Element View")]
[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
public class ChargeElementInfoView : MonoBehaviour , IGameObject, IDataView<ChargeElementInfo>
{
	public Controls controls;				// Контролы экрана
	
	/// <summary>
	/// Used by OnPlayerInventoryChanged to filter events; it is assigned before the handler is
	/// registered.
	/// </summary>
	ChargeElementInfo iData;				// Входные данные
	
	public void Init(ChargeElementInfo data)
	{
		iData = data;

		controls.Init(data, this);
		
		GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnPlayerInventoryChanged);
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
	/// Reacts to any item type whose id matches this ingredient's id.
	/// </summary>
	void OnPlayerInventoryChanged(string iid, int count, InventoryItemType iType)
	{
		if (iid == iData.GetId()) {
			controls.UpdateHasText();
		}
	}

	[Serializable]
	public class Controls : BaseViewControls<ChargeElementInfo>
	{
		public SpriteText elementName;						// Имя элемента
		public SpriteBase icon;								// Иконка элемента
		public SpriteText youHaveText;						// Сколько у игрока есть
		public UIButton addToWishlistButton;				// Кнопка добавления в список желаний
		public UIButton askToFriendsButton;					// Кнопка - спросить у друзей
		public ChargeElementSelectView selectView;			// Отображание выбора вариантов открытия элемента
		
		public void UpdateHasText()
		{
			// Обновить текст сколько у игрока есть
			int has = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.GetId());
			int total = data.GetCount();
			// Fills the %count% and %total% placeholders of the localized template. Example: has 1
			// and total 3 substitute 1 and 3, and the line turns red because 1 < 3; it turns black
			// once stock reaches 3.
			string text = TextUtils.ReplaceVars(Localization.GetText("you_have_from"), new[] {"%count%", "%total%"}, new[] { has.ToString(), total.ToString() });
			youHaveText.Text = text;
			
			if (has < total)
				youHaveText.SetColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
			else
				youHaveText.SetColor(new Color(0.0f, 0.0f, 0.0f, 1.0f));
		}

		public override void Init(ChargeElementInfo data, IGameObject parent)
		{
			base.Init(data, parent);
			
			elementName.Text = data.GetData().GetName();
			
			icon.SetTex(data.GetData().GetTexture());
			
			UpdateHasText();

			// In standalone builds both social buttons are hidden and get no handlers; otherwise
			// each gets its handler.
			if (CrSettings.EnableStandaloneBuild)
			{
				addToWishlistButton.gameObject.SetActive(false);
				askToFriendsButton.gameObject.SetActive(false);
			}
			else
			{
				addToWishlistButton.SetValueChangedDelegate(OnAddToWishlist);
				askToFriendsButton.SetValueChangedDelegate(OnAskToFriends);
			}			
			
			selectView.Init(data);
		}
		
		public override void Reset()
		{
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			
			ObjectUtils.SetEmptySpriteTexts(elementName, youHaveText);
			ObjectUtils.SetNullButtons(addToWishlistButton, askToFriendsButton);
			
			selectView.ResetView(); 
		}
		
		void OnAddToWishlist(IUIObject btn)
		{
			// Adds the ingredient only when the player is initialized, the wishlist has room and
			// does not already hold this id. The list is then written through the network manager,
			// and the wishlist view is re-initialized with the updated list.
			if (Game.StorageManager.PlayerInitialized()) {
				var wlManager = Singleton<NetworkManager>.GetSingleton().GetWishlistManager();
				
				if (wlManager.IsNotFull(Game.StorageManager.GetUserManager().GetPlayerId())) {
					if (!wlManager.ContainsElement(Game.StorageManager.GetUserManager().GetPlayerId(), data.GetId())) {
						wlManager.Add(Game.StorageManager.GetUserManager().GetPlayerId(), data.GetId());
						
						Singleton<NetworkManager>.GetSingleton().WriteWishlist(Singleton<NetworkManager>.GetSingleton().GetUserManager().GetPlayerId());
						
						Singleton<CollectionWishlist>.GetSingleton().Init(wlManager.GetWishlist(Singleton<NetworkManager>.GetSingleton().GetUserManager().GetPlayerId()));
					}
				}
			}
		}
		
		void OnAskToFriends(IUIObject btn)
		{
			// Opens the ask-friends panel, with the friend list and this element, when none is
			// open and the player is initialized. Otherwise it shows a connection error if the
			// player is not initialized or the internet is unreachable. If a panel is already open
			// and the player is online, nothing happens.
			if (!Game.GetWindowState().ExistWindow("ASK_FRIEND_PANEL") && Game.StorageManager.PlayerInitialized()) {
				var panel = Instantiate(PrefabsHolder.GetAskFriendsPanel(), new Vector3(0, 120, -40), Quaternion.identity) as GameObject;
				
				AskFriendPanel.InitData initData = new AskFriendPanel.InitData() {
					Friends = Singleton<NetworkManager>.GetSingleton().GetServerUserManager().GetFriends(),
					Element = data.GetData()
				};
				
				panel.GetComponent<AskFriendPanel>().Init(initData);
				panel.GetComponent<AskFriendPanel>().Show(null);
			}
			else
			if (!Game.StorageManager.PlayerInitialized() || !Singleton<XCODE>.GetSingleton().IsInternetReachable())
				ObjectUtils.ShowInternetConnectionError();
		}
	}
}
