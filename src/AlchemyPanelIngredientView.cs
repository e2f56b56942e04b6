/*
 * Displays one formula ingredient: its name, an icon swapped in with a shrink-and-grow animation,
 * and a held/needed count that toggles between two panels. When the network feature is on, it also
 * wires an add button for the player's online wishlist and a gift button that opens a friends
 * panel. The count and the gift button are refreshed on each ingredient inventory event. The count
 * is also checked once more ten frames after Init.
 */
using System.Collections;
using Veltafen.DataResources;
using UnityEngine;

[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
public class AlchemyPanelIngredientView : MonoBehaviour {
	/// <summary>
	/// Pairs the bonus, whose formula sets the needed count, with the ingredient shown; the combine
	/// animation reads the ingredient's texture from it.
	/// </summary>
	public class Data {
		public BonusData Bonus { get; set; }
		public IngredientData Ingredient { get; set; }
	}
	
	private Data viewData;
	
	[SerializeField] private SpriteText ingredientNameText;
	[SerializeField] private SpriteText countText;
	[SerializeField] private UIButton addButton;
	[SerializeField] private UIButton giftButton;
	[SerializeField] private SpriteBase icon;
	[SerializeField] private GameObject hasPan;
	[SerializeField] private GameObject noPan;
	

	public Data GetData() {
		return viewData;
	}
	
	/// <summary>
	/// Must run before the other methods, which all read viewData. AlchemyPanel calls it again on
	/// every page change.
	/// </summary>
	public void Init(Data data) {
		viewData = data;
		ingredientNameText.Text = data.Ingredient.GetName();
		SetTexture(data.Ingredient.GetTexture());
		
		if (CrSettings.EnableNetworkFeature) {
			addButton.SetValueChangedDelegate(btn => {
				if (!Game.GetGameState().IsInputLocked()) {
					if (Game.StorageManager.PlayerInitialized() && XCODE.GetSingleton().IsInternetReachable()) {
						var wishlistManager = NetworkManager.GetSingleton().GetWishlistManager();
						var playerId = Game.StorageManager.GetUserManager().GetPlayerId();
						// Adds only when the wishlist has room and lacks this ingredient, then
						// writes the list and redraws the wishlist slots through the
						// AlchemyWishlist singleton.
						if (wishlistManager.IsNotFull(playerId) && !wishlistManager.ContainsElement(playerId, viewData.Ingredient.GetId())) {
							wishlistManager.Add(playerId, viewData.Ingredient.GetId());
							NetworkManager.GetSingleton().WriteWishlist(playerId);
							AlchemyWishlist.GetSingleton().Init(wishlistManager.GetWishlist(playerId));
						}
					} else {
						HUDPanel.GetSingleton().ShowInternetConnectionError();
					}
				}
			});
			
			UpdateGiftButton();
		} 
		
		UpdateCountText();

		GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryItemsChanged);

		GameController.GetSingleton().ExecuteAfterFrames(() => {
			UpdateCountText();
		}, 10);
	}

	private void OnInventoryItemsChanged(string id, int count, InventoryItemType type) {
		if (type == InventoryItemType.ingredient) {
			UpdateGiftButton();
			UpdateCountText();
		}
	}

	private void UpdateGiftButton() {
		
		var playerCount = Game.GetInventoryManager().GetIngredientManager().GetItemCount(viewData.Ingredient.GetId());
		// Enabled only while at least one is held. playerCount is captured here as ElementCount
		// and refreshed whenever an ingredient inventory event rebuilds the handler.
		if (playerCount > 0) {
			giftButton.controlIsEnabled = true;
			giftButton.SetValueChangedDelegate(btn => {
				if (!Game.GetGameState().IsInputLocked()) {

					if (Game.StorageManager.PlayerInitialized() && XCODE.GetSingleton().IsInternetReachable()) {
						Debug.Log("OK");
						// At click time the held count is read again, and no second panel opens
						// while a GIFT_FRIENDS_PANEL window is registered.
						if (!Game.GetWindowState().ExistWindow("GIFT_FRIENDS_PANEL") && Game.GetInventoryManager().GetIngredientManager().GetItemCount(viewData.Ingredient.GetId()) > 0) {
							var go = (GameObject) Instantiate(PrefabsHolder.GetGiftFriendsPanel(), new Vector3(0, 120, -35), Quaternion.identity);
							var data = new GiftFriendsPanel.InitData {
								Friends = NetworkManager.GetSingleton().GetServerUserManager().GetFriends(),
								Element = viewData.Ingredient,
								ElementCount = playerCount
							};
							go.GetComponent<GiftFriendsPanel>().Init(data);
							go.GetComponent<GiftFriendsPanel>().Show(null);
						}
					} else {
						// Offline, or without an initialized player, a message box shows the
						// localized gift error with a close button that has no action.
						var msg = new MessageBoxPanel.Data {
							Message = Localization.GetText("s6_gift_error"),
							PositiveButtonTitle = Localization.GetText("btn_close"),
							PositiveButtonAction = null
						};
						MessageBoxPanel.Create(msg);
					}
				}
			});
		}
		else {
			giftButton.controlIsEnabled = false;
			giftButton.SetValueChangedDelegate(null);
		}
	}

	private void UpdateCountText() {
		var playerCount = Game.GetInventoryManager().GetIngredientManager().GetItemCount(viewData.Ingredient.GetId());
		var neededCount = viewData.Bonus.GetFormula().GetEntryCount(viewData.Ingredient.GetId());
		// Holding 1 of 3 needed shows noPan and the text 1/3; holding 3 or more shows hasPan.
		if (playerCount >= neededCount) {
			print ("set count to YES");
			hasPan.SetActiveRecursively(true);
			noPan.SetActiveRecursively(false);
		}
		else {
			print ("set pan to NO");
			hasPan.SetActiveRecursively(false);
			noPan.SetActiveRecursively(true);
		}
		countText.Text = playerCount.ToString() + "/" + neededCount.ToString();
	}

	private void SetTexture(Texture2D tex) {
		StartCoroutine(CorSetTexture(tex));
	}
	
	private IEnumerator CorSetTexture(Texture2D tex) {
		// Stops any clip still playing and resets the scale, so a swap started mid-animation
		// begins from full size.
		if (icon.animation) {
			icon.animation.Stop();
			
		}
		
		icon.transform.localScale = Vector3.one;
		
		if (!icon.animation) {
			icon.gameObject.AddComponent<Animation>();
		}
		// Clips already stored under these names are removed before the new clips are added under
		// the same names.
		var oldClip = icon.animation.GetClip("Minimize");
		if (oldClip) {
			icon.animation.RemoveClip(oldClip);
		}
		var oldClip2 = icon.animation.GetClip("Maximize");
		if (oldClip2) {
			icon.animation.RemoveClip(oldClip2);
		}
		
		// Over 0.3 s, x and y ease from 1 to 0.1 while z stays 1. The texture is swapped after a
		// 0.3 s wait, at the smallest size, and the second clip grows x and y back from 0.1 to 1.
		var sxCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 0.1f);
		var syCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 0.1f);
		var szCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 1);
		
		var clip = new AnimationClip();
		clip.SetCurves(typeof(Transform), new[] {"localScale.x", "localScale.y", "localScale.z"}, new[] {sxCurve, syCurve, szCurve});
		
		icon.animation.AddClip(clip, "Minimize");
		icon.animation.Play("Minimize");
		
		yield return new WaitForSeconds(0.3f);
		
		icon.SetTex(tex);

		sxCurve = AnimationCurve.EaseInOut(0, 0.1f, 0.3f, 1);
		syCurve = AnimationCurve.EaseInOut(0, 0.1f, 0.3f, 1);
		szCurve = AnimationCurve.EaseInOut(0, 1, 0.3f, 1);
		
		clip = new AnimationClip();
		clip.SetCurves(typeof(Transform), new[] {"localScale.x", "localScale.y", "localScale.z"}, new[] {sxCurve, syCurve, szCurve});
			
		icon.animation.AddClip(clip, "Maximize");
		icon.animation.Play("Maximize");
	}

	void OnDestroy() {
        Debug.Log("OnDestroy AlchemyPanelIngredientView");
        
        ingredientNameText = null;
        countText = null;
		addButton = null;
		giftButton = null;
		icon = null;
		hasPan = null;
		noPan = null;
	}
}
