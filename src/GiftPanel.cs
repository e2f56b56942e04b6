/*
 * Shows the player's pending gifts in a panel and lets them take all gifts at once for a silver
 * price. Create instantiates the prefab, and Init hands the list to Controls, which cuts it into
 * chunks of eight with one scroll-list item per chunk. Show registers the window, adds a dark
 * backdrop and starts the bring-in transition. Hide undoes this only after the dismiss transition
 * ends, then destroys the object, and OnDestroy unloads the prefab. Take-all credits items,
 * deducts silver and empties the shared GiftManager only after the server reports success.
 */
using Veltafen.DataResources;
using Veltafen.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof (UIPanel))]
public class GiftPanel : Singleton<GiftPanel>, IPanel, IGameObject, IHudPanel<List<GiftData>>
{
	public GiftPanel.Controls controls;
	public const string PANEL_NAME = "GIFTS_PANEL";
	
	/// <summary>
	/// One backdrop instance is shared between Show, which creates it, and Hide's transition
	/// callback, which destroys it.
	/// </summary>
	private DarkTextureManager dark = new DarkTextureManager ();

	public void Init (List<GiftData> initData)
	{
		this.controls.Init (initData, (IGameObject)this);
	}

	public void Show (Action completeAction)
	{
		Game.GetWindowState ().AddWindow (PANEL_NAME);
		// The backdrop is placed one unit beyond the panel's own z at the centre position.
		dark.Create (StandardPositions.GetCenterVectorOnZ (base.transform.position.z + 1f));
		// The callback is attached before StartTransition, so completeAction runs once the
		// bring-in transition has finished rather than when it begins.
		this.GetComponent<UIPanel> ().AddTempTransitionDelegate ((UIPanelBase.TransitionCompleteDelegate)((p, t) => {
			if (completeAction != null) {
				completeAction ();
			}
			return;			
		} ));
		// The sound manager is optional: the sound plays only when the lookup yields a live
		// object.
		if (Singleton<SoundManager>.GetSingleton (false)) {
			Singleton<SoundManager>.GetSingleton (false).PlayPanelAppear ();
		}
		this.GetComponent<UIPanel> ().StartTransition ("Bring In Forward");
	}

	public void Hide (Action<object> completeAction)
	{
		// All teardown waits for the dismiss transition, so the window entry, backdrop and panel
		// stay alive while it animates; completeAction gets null and runs before memory unload and
		// Destroy.
		this.GetComponent<UIPanel> ().AddTempTransitionDelegate ((UIPanelBase.TransitionCompleteDelegate)((p, t) => {
			Game.GetWindowState ().RemoveWindow (PANEL_NAME);
			dark.Destroy ();
			if (completeAction != null) {
				completeAction (null);
			}
			Singleton<MemoryManager>.GetSingleton (false).Unload ();
			// Unity defers Destroy to the end of the frame, after which OnDestroy below releases
			// the controls and the prefab.
			UnityEngine.Object.Destroy ((UnityEngine.Object)this.gameObject);
			return;
		} ));
		if (Singleton<SoundManager>.GetSingleton (false)) {
			Singleton<SoundManager>.GetSingleton (false).PlayPanelDisappear ();
		}
		this.GetComponent<UIPanel> ().StartTransition ("Dismiss Forward");
	}

	private void OnDestroy ()
	{
		UnityEngine.Debug.Log ((object)"OnDestroy GiftPanel");
		// Every control reference is cleared before the gift panel prefab is unloaded.
		this.dark = (DarkTextureManager)null;
		this.controls.giftViewContainer = (GameObject)null;
		this.controls.giftCountText = (SpriteText)null;
		this.controls.list = (UIScrollList)null;
		this.controls.takeAllButton = (UIButton)null;
		this.controls.closeButton = (UIButton)null;
		this.controls.moneyTypeSprite = (SpriteBase)null;
		this.controls = (GiftPanel.Controls)null;
		PrefabsHolder.UnloadGiftPanelPrefab ();
	}

	public void UpdateGiftCountText (int cnt)
	{
		this.controls.UpdateGiftCountText (cnt);
	}

	public GameObject GetGameObject()
	{
		return this.gameObject;
	}

	/// <summary>
	/// Init must run before Show so the list is filled before the panel animates in; the panel
	/// always appears at (0, 120, -30).
	/// </summary>
	public static void Create(List<GiftData> gifts, Action completeAction = null) {
		GameObject tempPanel = (GameObject)UnityEngine.Object.Instantiate ((UnityEngine.Object)PrefabsHolder.GetGiftsPanelPrefab (), new Vector3 (0.0f, 120f, -30f), Quaternion.identity);
		tempPanel.GetComponent<GiftPanel> ().Init (gifts);
		tempPanel.GetComponent<GiftPanel> ().Show (completeAction);
	}
	[Serializable]
	public class Controls : BaseViewControls<List<GiftData>>
	{
		public UIButton closeButton;
		public UIButton takeAllButton;
		public SpriteText giftCountText;
		public UIScrollList list;
		public SpriteText priceText;
		public SpriteBase moneyTypeSprite;
		public GameObject giftViewContainer;
		/// <summary>
		/// The take-all cost is 150; moneyType picks only the icon, because OnTakeAll checks and
		/// deducts silver whatever moneyType holds.
		/// </summary>
		private int price = 150;
		private MoneyType moneyType = MoneyType.silver;

		public void UpdateGiftCountText(int cnt) {
			this.giftCountText.Text = cnt.ToString ();
		}

		public override void Init(List<GiftData> data, IGameObject parent) {
			base.Init (data, parent);
			// Each chunk becomes one list item, and its GiftViewContainer resets any slots the
			// chunk is too short to fill.
			List<List<GiftData>> dataDivide = data.Split<GiftData> (8);
			for (int i = 0; i < dataDivide.Count; i++) {
				IUIListObject cont = this.list.CreateItem(this.giftViewContainer);
				cont.gameObject.GetComponent<GiftViewContainer>().Init(dataDivide[i]);
			}
			// Shows the total number of gifts, not the number of pages.
			this.giftCountText.Text = data.Count.ToString ();
			this.closeButton.SetValueChangedDelegate(OnClose);
			this.takeAllButton.SetValueChangedDelegate(OnTakeAll);
			this.priceText.Text = this.price.ToString ();
			if (this.moneyType == MoneyType.gold) {
				this.moneyTypeSprite.SetTex (TexturesHolder.GetGold2Texture ());
			} else {
				this.moneyTypeSprite.SetTex (TexturesHolder.GetSilverTexture ());
			}
		}

		private void OnClose(IUIObject btn) {
			// parent is the GiftPanel passed to Init, and Hide is called here with no completion
			// callback.
			if (this.parent != null) {
			  this.parent.GetGameObject().GetComponent<GiftPanel>().Hide(null);
			}
		}

		private void OnTakeAll(IUIObject btn) {
			// A null or empty list, or a player that isn't initialised yet, means no dialog
			// appears and nothing happens.
			if (this.data != null && this.data.Count > 0) {
				if (Game.StorageManager.PlayerInitialized () == true) {
					Action<object> positive = (t) => {
						// Silver is checked when the player confirms, not when the button is
						// pressed; if there is too little, the bank opens and no request is sent.
						if (Game.GetPlayerStats().GetSilver() >= this.price) {
							var waitObj = (GameObject)UnityEngine.Object.Instantiate ((UnityEngine.Object)PrefabsHolder.GetWaitOperationObjectPrefab (), new Vector3 (0.0f, 0f, -100f),
							                                                          Quaternion.identity);
							// The handler goes on the wait object before the request is sent, so
							// the server's answer has somewhere to go.
							waitObj.AddComponent<TakeAllGiftsHandler>().RegisterAction(() => {
								UnityEngine.Debug.Log("take all success");
								Singleton<XCODE>.GetSingleton ().SendPurchaseForCoinsStats ((int)Singleton<NetworkManager>.GetSingleton ().GetUserManager ().GetPlayerId (),
								                                                          "take_all_gifts", this.price, "silver");

								// Passing the negated price deducts it, e.g. 150 silver leaves 350
								// of 500.
								Game.GetPlayerStats().AddSilver(-this.price, false);
								TakeGifts();

								// The count is read before RemoveAll: with 5 gifts the counter
								// rises by 5, and the count text set below then shows 0.
								int count = Singleton<NetworkManager>.GetSingleton().GetGiftManager().GetGifts().Count;
								if (count > 0) {
									Game.GetGameCountersManager().IncreaseCounter("AC_RECEIVE_N_GIFTS", count);
								}

								Singleton<NetworkManager>.GetSingleton().GetGiftManager().RemoveAll();
								
								this.list.ClearList(true);
								
								if (Singleton<GiftPanel>.GetSingleton (false)) {
									Singleton<GiftPanel>.GetSingleton (false).UpdateGiftCountText (Singleton<NetworkManager>.GetSingleton ().GetGiftManager ().GetGifts ().Count);
								}
								waitObj.GetComponent<WaitOperationObject>().OnSuccess();
							}, code => {
								UnityEngine.Debug.Log("take all fail");
								// On failure nothing is credited or deducted and the list stays as
								// it was.
								waitObj.GetComponent<WaitOperationObject>().OnFail();
							});
							waitObj.GetComponent<WaitOperationObject>().Init(null, null, null, 60f);
							// The request goes out here; the local gift list and UI are cleared only
							// when the server answers that it took the gifts.
							Singleton<NetworkManager>.GetSingleton ().TakeAllGifts (Singleton<NetworkManager>.GetSingleton ().GetUserManager ().GetPlayerId ());
						} else {
							Bank.ShowBank();						
						}

						return;
					};
					
					var dialogData = new ConfirmDialog.InitData();
					dialogData.DialogTitle = Localization.GetText("take_confirm_title");
					dialogData.DialogText = Localization.GetText("take_all_gifts_message");
					dialogData.DialogImage = null;
					dialogData.DialogType = ConfirmDialog.DialogType.TakeGift;
					dialogData.PositiveAction = positive;
					dialogData.NegativeAction = null;
					ConfirmDialog.ShowDialog(dialogData);
				}
			}
		}

		public override void Reset() {	
			// Unhooking both button delegates stops a reset panel from reacting to clicks until
			// Init hooks them again.
			this.list.ClearList (true);
			this.giftCountText.Text = string.Empty;
			this.takeAllButton.SetValueChangedDelegate(null);
			this.closeButton.SetValueChangedDelegate(null);
			this.priceText.Text = string.Empty;
			this.moneyTypeSprite.SetTex (TexturesHolder.GetTransparentTexture ());
		}

		/// <summary>
		/// Credits one unit per gift whatever its count. Null items are logged and skipped, and
		/// unknown item types are logged as errors.
		/// </summary>
		private void TakeGifts() {
			if (this.data != null) {
				UnityEngine.Debug.Log("gift data not null");
				foreach (var g in this.data) {					
					var item = g.GetItem();
					if (item != null) {				 
						UnityEngine.Debug.Log("item of type " + item.GetInfoType() + " not null ");
						// Both charge types go to the same inventory sub-manager; nothing is saved
						// here.
						if (item.GetInfoType() == CollectionInfoType.ChargeElement) {
							Game.GetInventoryManager().GetOtherManager().AddItem(item.GetId(), 1);
							UnityEngine.Debug.Log("added charge element: " + item.GetId());
						} else if (item.GetInfoType() == CollectionInfoType.ChargeStoryCollectionElement) {
							Game.GetInventoryManager().GetOtherManager().AddItem(item.GetId(), 1);
						} else if (item.GetInfoType() == CollectionInfoType.Collection) {
							Game.GetPlayerCollectionManager().AddCollection(item.GetId(), 1);
						} else if (item.GetInfoType() == CollectionInfoType.CollectionElement) {
							Game.GetPlayerCollectionManager().AddCollectionElement(item.GetId(), 1);
						} else if (item.GetInfoType() == CollectionInfoType.ingredient) {
							Game.GetInventoryManager().GetIngredientManager().AddItem(item.GetId(), 1);
						} else {
							Debug.LogError("item with id not found: " + item.GetId());
						}
					} else {
						UnityEngine.Debug.Log("item null");
					}
				}
			} else {
				UnityEngine.Debug.Log("gift data null");
			}

			// With data replaced by an empty list, a later take-all sees a count of zero and does
			// nothing.
			this.data = new List<GiftData>();
		}
	}
}
