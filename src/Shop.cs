/*
 * Runs the shop window. Create instantiates the store prefab, Init wires the close, bank and
 * inventory buttons, and Show plays the bring-in transition. Only when that transition ends does
 * the shop run the caller's callback, which activates the requested tab, mark itself visible and
 * notify the tools panel. Hide plays the dismiss transition and, at its end, unregisters the
 * window, removes the darkening layer, runs its callback, unloads memory and destroys the shop.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

public class Shop : Singleton<Shop>, IPanel, IHudPanel<ShopInitData>
{
	public const string PANEL_NAME = "SHOP_PANEL";

	/// <summary>
	/// Darkening layer created in Show and destroyed when the hide transition ends.
	/// </summary>
	private DarkTextureManager dark = new DarkTextureManager();
	
	public UIButton closeButton;
	public UIButton bankButton;
	public UIButton inventoryButton;

	public ToolsStorePanel toolsStorePanel;

	[SerializeField]
	private UIPanelTab bonusesTab;

	[SerializeField]
	private UIPanelTab toolsTab;

	[SerializeField]
	private UIPanelTab foodTab;

	[SerializeField]
	private UIPanelTab otherTab;

	[SerializeField]
	private UIPanelTab ingredientTab;

	/// <summary>
	/// Last tab reported through SetOpenedTab; the inventory button reopens the inventory on this
	/// tab.
	/// </summary>
	private OpenedTabType openedTabType;

	private ShopInitData initData;

	/// <summary>
	/// Becomes true when the show transition ends and false when the hide transition ends; store
	/// panels poll it before building their lists.
	/// </summary>
	private bool visible;

    public void SetOpenedTab(OpenedTabType ott)
    {
        Debug.Log("set shop tab to " + ott);
		openedTabType = ott;
	}

	public OpenedTabType GetOpenedTab()
    {
		return openedTabType;
	}

	public bool IsVisible()
    {
		return visible;
	}

	/// <summary>
	/// Affects the bank, inventory and close buttons and the bonuses, tools, food and other tabs;
	/// EnableButtons turns the same seven back on.
	/// </summary>
	public void DisableButtons()
    {
		bankButton.controlIsEnabled = false;
		inventoryButton.controlIsEnabled = false;
		closeButton.controlIsEnabled = false;

		bonusesTab.controlIsEnabled = false;
		toolsTab.controlIsEnabled = false;
		foodTab.controlIsEnabled = false;
		otherTab.controlIsEnabled = false;
    }

	public void EnableButtons()
    {
		bankButton.controlIsEnabled = true;
		inventoryButton.controlIsEnabled = true;
		closeButton.controlIsEnabled = true;

		bonusesTab.controlIsEnabled = true;
		toolsTab.controlIsEnabled = true;
		foodTab.controlIsEnabled = true;
		otherTab.controlIsEnabled = true;
    }

	public void Init(ShopInitData initData)
    {
		this.initData = initData;

		closeButton.SetValueChangedDelegate(delegate(IUIObject btn) {
			Hide(null);
		});

		bankButton.SetValueChangedDelegate(delegate(IUIObject btn) {
			// Opens the bank only while no BANK_PANEL window is registered, so repeated presses do
			// not stack bank panels.
			if (!Game.GetWindowState().ExistWindow("BANK_PANEL")) {
				Bank.ShowBank();
			}
		});

		inventoryButton.SetValueChangedDelegate(OnInventoryButton);
	}	

	private void OnInventoryButton(IUIObject btn)
    {	
		// This callback runs before the shop object is destroyed, so the opened tab can still be
		// read. A tab type not listed opens no inventory.
		Hide(delegate(object t) {
			switch (Singleton<Shop>.GetSingleton().GetOpenedTab()) { 
				case OpenedTabType.Bonuses:
					Inventory.Create(OpenedTabType.Bonuses);
					break;
				case OpenedTabType.Different:
					Inventory.Create(OpenedTabType.Different);
					break;
				case OpenedTabType.Foods:
					Inventory.Create(OpenedTabType.Foods);
					break;
				case OpenedTabType.Tools:
					Inventory.Create(OpenedTabType.Tools);
					break;
				case OpenedTabType.Ingredient:
					Inventory.Create(OpenedTabType.Ingredient);
					break;
			}
		});		
    }

	public void Show(Action completeAction)
    {
		// Registered before the transition starts, so window-state checks treat the shop as open
		// while it animates in.
		Game.GetWindowState().AddWindow(PANEL_NAME);

		// The caller's action runs first, then visible is set, then the tools panel is sent
		// StoreWasShown. DontRequireReceiver avoids an error when no component handles that
		// message.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
			if (completeAction != null) {
				completeAction.Invoke();
			}
			visible = true;

			toolsStorePanel.gameObject.SendMessage("StoreWasShown", SendMessageOptions.DontRequireReceiver);
		});

		dark.Create(new Vector3(0, 0, - 34));

		if (SoundManager.GetSingleton()) {
			SoundManager.GetSingleton().PlayPanelAppear();
		}

		GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

	public void Hide(Action<object> completeAction)
    {
		// Teardown waits for the dismiss transition, so the window stays registered and the
		// darkening stays up while the panel animates out.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			if (completeAction != null)
            {
				completeAction.Invoke(null);
			}
			visible = false;
			Singleton<MemoryManager>.GetSingleton().Unload();
			Destroy(gameObject);
		});

        if (SoundManager.GetSingleton())
        {
            SoundManager.GetSingleton().PlayPanelDisappear();
        }

		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

	private void OnDestroy()
    {
		bonusesTab = null;
		foodTab = null;
		otherTab = null;
		ingredientTab = null;
		toolsTab = null;

		PrefabsHolder.UnloadStorePanelPrefab();
    }

	/// <summary>
	/// On the first call with no data supplied, builds the five tab lists from the store resource
	/// managers, converting each to IStoreElementData. Later calls return that same object.
	/// </summary>
	public ShopInitData GetInitData()
    {
        if (initData == null)
        {
            initData = new ShopInitData
            {
                Tools = Res.GetStoreResourceManager().GetToolManager().GetTools().ToType<ToolData, IStoreElementData>(),
								Bonuses = Res.GetStoreResourceManager().GetBonusManager().GetBonuses().ToType<BonusData, IStoreElementData>(),
                Foods = Res.GetStoreResourceManager().GetFoodManager().GetFoods().ToType<FoodData, IStoreElementData>(),
                Different = Res.GetStoreResourceManager().GetDiffManager().GetDiffs().ToType<DifferentData, IStoreElementData>(),
                Ingredient = Res.GetStoreResourceManager().GetIngredientManager().GetIngredients().ToType<IngredientData, IStoreElementData>()
            };
        }

		return initData;
    }

	/// <summary>
	/// Spawns the store prefab at (0, 120, -35) and initializes it from its own GetInitData. The
	/// requested tab is switched on through the Shop singleton only after the show transition ends.
	/// </summary>
	public static void Create(OpenedTabType ott)
    {
		Debug.Log(ott);
		GameObject go = (GameObject)Instantiate(PrefabsHolder.GetStorePrefab(), new Vector3(0, 120, -35), Quaternion.identity);

		go.GetComponent<Shop>().Init(go.GetComponent<Shop>().GetInitData());

		go.GetComponent<Shop>().Show(delegate {
			Singleton<Shop>.GetSingleton().ActivateTab(ott);
		});
    }

	/// <summary>
	/// Same as the other overload, but also runs showedAction after the tab has been activated.
	/// </summary>
	public static void Create(OpenedTabType ott, Action showedAction)
    {
		GameObject go = (GameObject)Instantiate(PrefabsHolder.GetStorePrefab(), new Vector3(0, 120, -35), Quaternion.identity);

        go.GetComponent<Shop>().Init(go.GetComponent<Shop>().GetInitData());

        go.GetComponent<Shop>().Show(delegate {
            Singleton<Shop>.GetSingleton().ActivateTab(ott);
			if (showedAction != null)
            {
				showedAction.Invoke();
            }
        });
    }

	/// <summary>
	/// Sets Value on the matching tab; an unlisted type changes nothing.
	/// </summary>
	public void ActivateTab(OpenedTabType ott)
    {
		switch (ott)
        {
			case OpenedTabType.Bonuses:
				bonusesTab.Value = true;
				break;	 
			case OpenedTabType.Different:
				otherTab.Value = true;
				break;
			case OpenedTabType.Foods:
				foodTab.Value = true;
				break;
			case OpenedTabType.Tools:
				toolsTab.Value = true;
				break;
			case OpenedTabType.Ingredient:
                ingredientTab.Value = true;
                break;
		}
    }
}
