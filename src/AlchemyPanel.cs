/*
 * Shows one bonus formula per page, filling the ingredient views from the formula's entries and
 * the bonus view from the bonus, and lets the player cycle pages with wrap-around. The combine
 * button is re-evaluated on every page load and every ingredient inventory change. When the
 * inventory covers the formula, pressing the button runs the combine animation. Only in the
 * animation's callback are the ingredients removed, the bonus granted and the game saved. Button
 * handlers do nothing while game input is locked, which the animation does for its whole run.
 */
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

public class AlchemyPanel : BasePanel<object> {
	public const string PANEL_NAME = "ALCHEMY_PANEL";
	
	[SerializeField] private AlchemyPanelIngredientView[] views;

	[SerializeField] private UIButton nextButton;
	[SerializeField] private UIButton prevButton;
	[SerializeField] private UIButton closeButton;
	[SerializeField] private UIButton combineButton;

	[SerializeField] private AlchemyBonusView bonusView;
	[SerializeField] private AlchemyWishlist alchemyWishlist;
	[SerializeField] private UIButton storeButton;

	private AlchemyCombineAnimationController animationController = new AlchemyCombineAnimationController();

	/// <summary>
	/// Index into the list from GetBonuses(), shared by paging, LoadPage and UpdateCombineButton.
	/// </summary>
	private int currentPage = 0;
	
	public override string GetPanelName() {
		return PANEL_NAME;
	}
	
	public override void Init(object initData) {
		base.Init(initData);

		nextButton.SetValueChangedDelegate(btn => {
			if (!Game.GetGameState().IsInputLocked()) {
				LoadNext();
			}
		});

		prevButton.SetValueChangedDelegate(btn => {
			if (!Game.GetGameState().IsInputLocked()) {
				LoadPrev();
			}
		});

		closeButton.SetValueChangedDelegate(btn => {
			if (!Game.GetGameState().IsInputLocked()) {
				Hide(null);
			}
		});

		// storeButton and alchemyWishlist are optional references; each is used only when
		// assigned.
		if (storeButton) {
			storeButton.SetValueChangedDelegate(btn => {
				if (!Game.GetGameState().IsInputLocked()) {
					Shop.Create(OpenedTabType.Ingredient);
				}
			});
		}

		UpdateCombineButton();
		LoadPage(currentPage);
		
		GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChanged);

		// The wishlist is loaded only for an initialized player with internet; otherwise its slots
		// are cleared and a connection message is shown.
		if (alchemyWishlist) {
			if (Game.StorageManager.PlayerInitialized() && XCODE.GetSingleton().IsInternetReachable()) {
				alchemyWishlist.Init(NetworkManager.GetSingleton().GetWishlistManager().GetWishlist(Game.StorageManager.GetUserManager().GetPlayerId()));
			}
			else {
				alchemyWishlist.ResetView();
			}
		}
	}

	private void OnInventoryChanged(string id, int count, InventoryItemType type) {
		if (type == InventoryItemType.ingredient) {
			UpdateCombineButton();
		}
	}
	
	private void LoadNext() {
		currentPage++;
		// Wraps past the last bonus: with 3 bonuses, page 2 becomes 3 and resets to 0.
		if (currentPage >= Res.GetStoreResourceManager().GetBonusManager().GetBonuses().Count) {
			currentPage = 0;
		}
		LoadPage(currentPage);
	}
	
	private void LoadPrev() {
		currentPage--;
		// With 3 bonuses, page 0 becomes -1 and wraps to 2.
		if (currentPage < 0) {
			currentPage = Res.GetStoreResourceManager().GetBonusManager().GetBonuses().Count - 1;
		}
		LoadPage(currentPage);
	}
	
	private void LoadPage(int pg) {
		var bonus = Res.GetStoreResourceManager().GetBonusManager().GetBonuses()[pg];
		var entries = bonus.GetFormula().GetEntries();
		
		// View i shows entry i, so the formula must not have more entries than there are views.
		for (int i = 0; i < entries.Count; i++) {
			var ing = Res.GetStoreResourceManager().GetIngredientManager().GetIngredient(entries[i].GetIngredientId());
			var data = new AlchemyPanelIngredientView.Data {
				Bonus = bonus,
				Ingredient = ing
			};
			views[i].Init(data);
		}
		
		bonusView.Init(bonus);

		UpdateCombineButton();
	}

	private void UpdateCombineButton() {
		// Indexing by currentPage requires at least one bonus. The handler captures this bonus,
		// and it is rebuilt on each page load so it matches the page shown.
		var bonus = Res.GetStoreResourceManager().GetBonusManager().GetBonuses()[currentPage];
		if (PlayerCanCombineFormula(bonus)) {
			combineButton.controlIsEnabled = true;
			combineButton.SetValueChangedDelegate(b => {
				if (!Game.GetGameState().IsInputLocked()) {
					animationController.Complete(views, () => {
						// Ingredients are removed only after the animation ends. The removal
						// raises inventory events, which call UpdateCombineButton again and may
						// disable the button.
						foreach (var entry in bonus.GetFormula().GetEntries()) {
							Game.GetInventoryManager().GetIngredientManager().RemoveItem(entry.GetIngredientId(), entry.GetIngredientCount());
						}
						Game.GetInventoryManager().GetBonusManager().AddItem(bonus.GetId(), 1);

						Game.Save();
					});
				}
			});
		}
		else {
			combineButton.SetValueChangedDelegate(null);
			combineButton.controlIsEnabled = false;
		}
	}
	
	/// <summary>
	/// Returns true only if every entry's held count reaches its required count, stopping at the
	/// first short entry (needs 3, holds 2 gives false). An empty formula gives true.
	/// </summary>
	private bool PlayerCanCombineFormula(BonusData bonus) {
		var list = bonus.GetFormula().GetEntries();
		bool ret = true;
		foreach (var entry in list) {
			var count = Game.GetInventoryManager().GetIngredientManager().GetItemCount(entry.GetIngredientId());
			if (count < entry.GetIngredientCount()) {
				ret = false;
				break;
			}
		}
		return ret;
	}
	
	public static void Create() {
		var go = ObjectUtils.CreateGameObject(PrefabsHolder.GetAlchemyPanelPrefab(), 0f, 120f, -30f);
		go.GetComponent<AlchemyPanel>().Init(null);
		go.GetComponent<AlchemyPanel>().Show(() => {});
	}

	public override void Hide(System.Action<object> completeAction) {
		// The delegate is added before DismissForward so it is in place when the transition ends.
		// It then unregisters the window, destroys the dark overlay, reports null to the caller,
		// plays the close sound if a sound manager exists, unloads memory and destroys the panel.
		this.Panel().AddTempTransitionDelegate((p, t) => {
			Game.GetWindowState().RemoveWindow(GetPanelName());
			dark.Destroy();
			if (completeAction != null) {
				completeAction(null);
			}
			if (SoundManager.GetSingleton(false)) {
				SoundManager.GetSingleton().PlayPanelDisappear();
			}

			MemoryManager.GetSingleton().Unload();

			Destroy(gameObject);
		});
		this.Panel().DismissForward();
	}
	
	void OnDestroy() {
        Debug.Log("OnDestroy AlchemyPanel");
        
        animationController = null;
		views = null;
		nextButton = null;
		prevButton = null;
		closeButton = null;
		combineButton = null;
		bonusView = null;
		alchemyWishlist = null;
		storeButton = null;
		
        // Releases the prefab that Create instantiates the panel from.
        PrefabsHolder.UnloadAlchemyPanelPrefab();
    }
}
