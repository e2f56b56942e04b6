/*
 * Runs the inventory window as a singleton panel. Static Create instantiates the prefab, wires the
 * close, store and bank buttons, and plays the show transition; the requested tab is activated
 * after that transition. Visibility is set only when the show transition finishes, and the tab
 * panels poll IsVisible to fill themselves once from GetInitData. Each tab panel records itself
 * through SetOpenedTab when enabled, and the store button uses that record to open the shop on the
 * same tab after hiding. Hiding removes the window registration and the dark overlay, then
 * destroys the panel object itself.
 */
using Veltafen.DataResources;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory : Singleton<Inventory>, IPanel, IHudPanel<InventoryInitData>
{
	public const string PANEL_NAME = "INVENTORY_PANEL";

	public UIButton closeButton;

	public UIButton storeButton;

	public UIButton bankButton;

	[SerializeField]
	private UIPanelTab bonusesTab;

	[SerializeField]
	private UIPanelTab foodsTab;

	[SerializeField]
	private UIPanelTab differentTab;

	[SerializeField]
	private UIPanelTab ingredientTab;

	[SerializeField]
	private UIPanelTab toolTab;

	private Inventory.InitData initData;

	private bool visible;

	public BonusInventoryPanel bonusPanel;

	private DarkTextureManager dark = new DarkTextureManager();

	/// <summary>
	/// Starts as Bonuses until a tab panel's OnEnable reports another tab.
	/// </summary>
	private OpenedTabType openedTabType = OpenedTabType.Bonuses;

	public void SetOpenedTab(OpenedTabType ott)
	{
		MonoBehaviour.print("set inventory tab to " + ott);
		this.openedTabType = ott;
	}

	public OpenedTabType GetOpenedTab()
	{
		return this.openedTabType;
	}

	public bool IsVisible()
	{
		return this.visible;
	}

	public void Init(InventoryInitData initData)
	{
		// Closing hides the panel with no follow-up action.
		this.closeButton.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			this.Hide(null);
		});
		this.storeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnStoreButton));
		this.bankButton.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			// Opens the bank only when no window named BANK_PANEL is registered, so repeated
			// clicks do not open a second bank.
			if (!Game.GetWindowState().ExistWindow("BANK_PANEL"))
			{
				Bank.ShowBank();
			}
		});
	}

	private void OnStoreButton(IUIObject btn)
	{
		// The shop is created only after the dismiss transition completes, on the tab last
		// recorded by SetOpenedTab.
		this.Hide(delegate(object t)
		{
			switch (Singleton<Inventory>.GetSingleton(false).GetOpenedTab())
			{
			case OpenedTabType.Bonuses:
				Shop.Create(OpenedTabType.Bonuses);
				break;
			case OpenedTabType.Different:
				Shop.Create(OpenedTabType.Different);
				break;
			case OpenedTabType.Foods:
				Shop.Create(OpenedTabType.Foods);
				break;
			case OpenedTabType.Ingredient:
				Shop.Create(OpenedTabType.Ingredient);
				break;
			case OpenedTabType.Tools:
				Shop.Create(OpenedTabType.Tools);
				break;
			}
		});
	}

	public void Show(Action completeAction)
	{
		// Registered at once rather than at the end of the transition; Hide removes the
		// registration when its transition ends.
		Game.GetWindowState().AddWindow("INVENTORY_PANEL");
		// Runs when the bring-in transition ends: the caller's action goes first, then visible is
		// set, which lets each tab panel's Update do its one-time fill. The bonus panel is
		// notified by message, and DontRequireReceiver keeps the send silent if nothing handles
		// it.
		base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			if (completeAction != null)
			{
				completeAction();
			}
			this.visible = true;
			this.bonusPanel.gameObject.SendMessage("InventoryWasShown", SendMessageOptions.DontRequireReceiver);
		});
		// The dark overlay is placed one unit further along z than the panel.
		this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
		if (Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
		}
		base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}

	public void Hide(Action<object> completeAction)
	{
		// Runs when the dismiss transition ends: the window name is removed, the overlay is
		// destroyed, the caller's action receives null, and the whole panel object is destroyed,
		// so each showing needs a fresh Create.
		base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			Game.GetWindowState().RemoveWindow("INVENTORY_PANEL");
			this.dark.Destroy();
			if (completeAction != null)
			{
				completeAction(null);
			}
			this.visible = false;
			Singleton<MemoryManager>.GetSingleton(false).Unload();
			UnityEngine.Object.Destroy(base.gameObject);
		});
		if (Singleton<SoundManager>.GetSingleton(false))
		{
			Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
		}
		base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	private void OnDestroy()
	{
		// Drops the serialized references and asks PrefabsHolder to unload the panel prefab.
		this.bonusesTab = null;
		this.foodsTab = null;
		this.differentTab = null;
		this.ingredientTab = null;
		this.toolTab = null;
		this.dark = null;
		this.bonusPanel = null;
		this.closeButton = null;
		this.storeButton = null;
		this.bankButton = null;
		PrefabsHolder.UnloadInventoryPanelPrefab();
	}

	public Inventory.InitData GetInitData()
	{
		// Builds a new InitData from the store resource managers on every call, replacing the
		// stored one; each tab panel reads only its own list.
		this.initData = new Inventory.InitData
		{
			Foods = Res.GetStoreResourceManager().GetFoodManager().GetFoods(),
			Bonuses = Res.GetStoreResourceManager().GetBonusManager().GetBonuses(),
			Different = Res.GetStoreResourceManager().GetDiffManager().GetDiffs(),
			Ingredient = Res.GetStoreResourceManager().GetIngredientManager().GetIngredients(),
			Tools = Res.GetStoreResourceManager().GetToolManager().GetTools()
		};
		return this.initData;
	}

	public static void Create(OpenedTabType ott)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetInventoryPrefab(), new Vector3(0f, 120f, -33f), Quaternion.identity);
		// Init wires the buttons; the tab is activated through the singleton only after the show
		// transition ends.
		gameObject.GetComponent<Inventory>().Init(new InventoryInitData());
		gameObject.GetComponent<Inventory>().Show(delegate
		{
			Singleton<Inventory>.GetSingleton(false).ActivateTab(ott);
		});
	}

	public static void Create(OpenedTabType ott, Action showedAction)
	{
		// Same steps as Create(ott), but the panel sits at a different z, and showedAction runs
		// after the tab is activated.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetInventoryPrefab(), new Vector3(0f, 120f, -35f), Quaternion.identity);
		gameObject.GetComponent<Inventory>().Init(new InventoryInitData());
		gameObject.GetComponent<Inventory>().Show(delegate
		{
			Singleton<Inventory>.GetSingleton(false).ActivateTab(ott);
			if (showedAction != null)
			{
				showedAction();
			}
		});
	}

	public void ActivateTab(OpenedTabType ott)
	{
		// Setting a tab's Value to true selects it; any other OpenedTabType value does nothing.
		switch (ott)
		{
		case OpenedTabType.Bonuses:
			this.bonusesTab.Value = true;
			break;
		case OpenedTabType.Different:
			this.differentTab.Value = true;
			break;
		case OpenedTabType.Foods:
			this.foodsTab.Value = true;
			break;
		case OpenedTabType.Ingredient:
			this.ingredientTab.Value = true;
			break;
		case OpenedTabType.Tools:
			this.toolTab.Value = true;
			break;
		}
	}

	/// <summary>
	/// Store entries grouped by category, one list per tab, filled by GetInitData.
	/// </summary>
	public class InitData
	{
		public List<FoodData> Foods
		{
			get;
			set;
		}

		public List<BonusData> Bonuses
		{
			get;
			set;
		}

		public List<DifferentData> Different
		{
			get;
			set;
		}

		public List<IngredientData> Ingredient
		{
			get;
			set;
		}

		public List<ToolData> Tools
		{
			get;
			set;
		}
	}
}
