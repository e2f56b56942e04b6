/*
 * Shows the two charge ingredients a collection needs, with have/need counts, and a charge button
 * that either opens the ingredient info panel or performs the charge. The outer component stores
 * the init data, attaches an inventory-change listener and hands everything to the nested
 * Controls, which owns the sprites, colliders and button. Controls.UpdateCounts does nothing until
 * Controls.Init has run, and UpdateChargeButton stays idle until data is set. Inventory changes
 * for either ingredient rerun Controls.Init to rebuild the whole view. Charging consumes
 * collection elements and charge items, adds the charged collection and triggers the parent area's
 * animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Рамка с зарядкой.
/// </summary>
[AddComponentMenu("Game/Collection/Charge Collection Frame")]
public class ChargeCollectionFrame : MonoBehaviour, IGameObject, IDataView<ChargeCollectionFrame.InitData>
{
	public Controls controls;			// Контролы экрана
	
	// Входные параметры
	public class InitData
	{
		public ChargeElementInfo Info1 { get; set; }		// Информация о первом элемете
		public ChargeElementInfo Info2 { get; set; }		// Информация о втором элементе		
		public CollectionArea Parent { get; set; }			// Указатель на родителя
		public Veltafen.DataResources.CollectionData Collection { get; set; }			// Указатель на коллекцию
	}
	
	/// <summary>
	/// Needed by GetCollection and OnInventoryChanged after Init; null until Init runs, so
	/// GetCollection returns null before then.
	/// </summary>
	ChargeCollectionFrame.InitData initFrameData;
	
	PlayerInventoryItemsChangedCount inventoryHandler;
	
	void OnEnable()
	{
		// Before Controls.Init has run, both calls below do nothing. UpdateCounts checks the
		// initialized flag and UpdateChargeButton checks for data, so enabling the frame before
		// Init leaves the view untouched.
		controls.UpdateCounts();
		
		controls.UpdateChargeButton();
	}
	
	public Veltafen.DataResources.CollectionData GetCollection() { if (initFrameData != null) return initFrameData.Collection; else return null; } 
	
	public UIButton GetChargeButton()
	{
		return controls.GetChargeButton();
	}
	
	/// <summary>
	/// Инициализация
	/// </summary>
	public void Init(ChargeCollectionFrame.InitData ddata)
	{
		initFrameData = ddata;
		
		// Reuses a listener component the object already has and adds one only when none exists,
		// so Init never adds a second listener component.
		inventoryHandler = GetComponent<PlayerInventoryItemsChangedCount>();
		if (!inventoryHandler) 
			inventoryHandler = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
		inventoryHandler.RegisterAction(OnInventoryChanged);
		
		controls.Init(ddata, this);
	}
	
	void OnInventoryChanged(string id, int count, InventoryItemType type)
	{
		// Only items of type other matter, and only the two ingredients shown here. A change to
		// either rebuilds the controls, so counts, tints, touch handlers and the button colour all
		// follow the new stock.
		if (initFrameData != null && type == InventoryItemType.other) {
			if (id == initFrameData.Info1.GetData().GetId() || id == initFrameData.Info2.GetData().GetId())
				controls.Init(initFrameData, this);
		}
	}

	/// <summary>
	/// Сброс
	/// </summary>
	public void ResetView()
	{
		controls.Reset();
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	/// <summary>
	/// Контролы
	/// </summary>
	[Serializable]
	public class Controls
	{
		public SpriteBase viewSprite1;									// Картинка первого элемента
		public SpriteBase viewSprite2;									// Картинка второго элемента
		public Collider collider1;										// Collider первого элемента
		public Collider collider2;										// Collider второго элемента
		public SpriteText countText1;									// Надпись количества первого элемента
		public SpriteText countText2;									// Надпись количества второго элемента
		public UIButton chargeButton;									// Кнопка заряда
		
		public Material materialGreenCharge;							// Материал - зелёный заряд
		public Material materialBlueCharge;								// Материал - синий заряд
		
		ChargeCollectionFrame.InitData data;							// Входные данные
		IGameObject parent;												// Родительский объект
		
		bool initialized;
		
		public UIButton GetChargeButton()
		{
			return chargeButton;
		}
		
		void OnTouch1(Vector2 pos)
		{
			// The collider name carries a random suffix added in Init, so matching the raycast hit
			// by name picks only this frame's collider. The window-state check keeps a second info
			// panel from opening while one is registered.
			if (SceneUtils.MainCameraRaycastName(pos) == collider1.name && !Game.GetWindowState().ExistWindow(ChargeElementInfoPanel.PANEL_NAME)) {
				ShowChargeElementInfoPanel();
			}			
		}
		
		void OnTouch2(Vector2 pos)
		{
			if (SceneUtils.MainCameraRaycastName(pos) == collider2.name && !Game.GetWindowState().ExistWindow(ChargeElementInfoPanel.PANEL_NAME)) {
				ShowChargeElementInfoPanel();
			}
		}
		
		/// <summary>
		/// Used as the button handler while charging is not possible, so a press shows the
		/// ingredient info panel instead of charging.
		/// </summary>
		void OnTouchCharge(IUIObject btn)
		{
			ShowChargeElementInfoPanel();
		}
			
		void ShowChargeElementInfoPanel()
		{
			var initData = data;
			
			Debug.Log("charge element init data: " + initData.Info1.GetId() + "," + initData.Info2.GetId() + " for collection: " + initData.Collection.GetId());
			
			// Spawned at a fixed screen position; the panel adds itself to the window state on
			// Show and removes itself on Hide.
			var chargePanel = Instantiate(PrefabsHolder.GetChargeElementInfoPanel(), new Vector3(0, 120, -35), Quaternion.identity) as GameObject;
			chargePanel.GetComponent<ChargeElementInfoPanel>().Init(new ChargeElementInfoPanel.InitData() {
				Info1 = initData.Info1,
				Info2 = initData.Info2
			});
			chargePanel.GetComponent<ChargeElementInfoPanel>().Show(null);
		}
		
		public void UpdateChargeButton()
		{
			if (data != null) {
				// Reads current inventory on every call rather than cached counts. Example: has1 =
				// 3 of 2 needed but has2 = 1 of 2 fails the check, so the button turns blue and
				// opens the info panel.
				int has1 = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Info1.GetData().GetId());
				int total1 = data.Info1.GetCount();
				
				int has2 = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Info2.GetData().GetId());
				int total2 = data.Info2.GetCount();
				
				chargeButton.controlIsEnabled = true;
				
				// Green requires enough of both ingredients and every collection element; only
				// then does a press go to OnCharge.
				if (has1 >= total1 && has2 >= total2 && Game.GetPlayerCollectionManager().HasAllElementsForCollection(data.Collection.GetId())) {
					chargeButton.SetMaterial(materialGreenCharge);
					chargeButton.SetValueChangedDelegate(OnCharge);
				}
				else {
					chargeButton.SetMaterial(materialBlueCharge);
					chargeButton.SetValueChangedDelegate(OnTouchCharge);
				}
			}
		}
	
		/// <summary>
		/// Инициализация
		/// </summary>
		public void Init(ChargeCollectionFrame.InitData data, IGameObject parent)
		{
			// Appends a fresh GUID to each collider name, so OnTouch1 and OnTouch2 can tell this
			// frame's colliders apart from same-named colliders in other frames when they compare
			// raycast names.
			collider1.name += Guid.NewGuid().ToString();
			collider2.name += Guid.NewGuid().ToString();
			
			this.data = data;
			this.parent = parent;
			
			viewSprite1.SetTexture(data.Info1.GetData().GetTexture());
			viewSprite1.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
			
			int has1 = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Info1.GetData().GetId());
			int total1 = data.Info1.GetCount();
			
			countText1.Text = has1.ToString() + "/" + total1.ToString();
			
			// Missing ingredient: the icon is drawn at half alpha with a red marker texture. A
			// touch handler that opens the info panel is registered only once the player is
			// initialized. With enough stock, the icon is fully opaque, the marker is green and
			// the touch handler is cleared.
			if (has1 < total1) {
				viewSprite1.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.5f));
				if (Game.StorageManager.PlayerInitialized())
					collider1.GetComponent<InputHandler>().RegisterAction(OnTouch1);
				collider1.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_RED);
			}
			else {
				viewSprite1.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
				collider1.GetComponent<InputHandler>().RegisterAction(null);
				collider1.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_GREEN);
			}
			
			viewSprite2.SetTexture(data.Info2.GetData().GetTexture());
			viewSprite2.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
			
			int has2 = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Info2.GetData().GetId());
			int total2 = data.Info2.GetCount();
			
			countText2.Text = has2.ToString() + "/" + total2.ToString();
			
			// Same rules as for the first ingredient, applied to the second.
			if (has2 < total2) {
				viewSprite2.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.5f));
				if (Game.StorageManager.PlayerInitialized())
					collider2.GetComponent<InputHandler>().RegisterAction(OnTouch2);
				collider2.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_RED);
			}
			else {
				viewSprite2.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
				collider2.GetComponent<InputHandler>().RegisterAction(null);
				collider2.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_GREEN);
			}
			
			// The button state depends on data, so it is set only after data is stored above.
			UpdateChargeButton();
			
			// Set last, so UpdateCounts called from OnEnable acts only on a fully built view.
			initialized = true;
		}
		
		/// <summary>
		/// Проверка на инициализированность
		/// </summary>
		public bool IsInitialized()
		{
			return initialized;
		}
		
		/// <summary>
		/// Lighter refresh used on enable: it updates the count texts and red/green markers but
		/// leaves sprite alpha, touch handlers and the button as they are.
		/// </summary>
		public void UpdateCounts()
		{
			if (IsInitialized()) {
				int has1 = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Info1.GetData().GetId());
				int has2 = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Info2.GetData().GetId());
				
				int element1Count = data.Info1.GetCount();				
				int element2Count = data.Info2.GetCount();
				
				countText1.Text = has1.ToString() + "/" + element1Count.ToString();
				countText2.Text = has2.ToString() + "/" + element2Count.ToString();
				
				if (has1 < element1Count) {
					collider1.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_RED);
				}
				else {
					collider1.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_GREEN);
				}
				
				if (has2 < element2Count) {
					collider2.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_RED);
				}
				else {
					collider2.GetComponent<SpriteBase>().SetTex(TexturesHolder.CH_GREEN);
				}
			}
		}
		
		/// <summary>
		/// Сброс
		/// </summary>
		public void Reset()
		{
			// Clears the texts and detaches the button handler. The initialized flag and stored
			// data stay, so a later OnEnable still refreshes counts.
			countText1.Text = string.Empty;
			countText2.Text = string.Empty;
			
			chargeButton.SetValueChangedDelegate(null);
		}
		
		void OnCharge(IUIObject btn)
		{
			Debug.Log("on charge button clicked");
			
			// Charges only if all collection elements are still owned and the parent area's charge
			// flag is off. CollectionArea keeps that flag on for its whole animation chain, so
			// presses during the animation do nothing.
			if (Game.GetPlayerCollectionManager().HasAllElementsForCollection(data.Collection.GetId()) && !data.Parent.GetChargeProcess())
			{
				// Удалить необходимые элементы коллекции
				List<CollectionElementData> collElemDatas = data.Collection.GetCollectionElementDatas();
				
				// One of each collection element is removed. Then, for each charge info of the
				// collection, its required count is removed from the other-items inventory and
				// added to the use counter.
				foreach (var collElemData in collElemDatas)
					Game.GetPlayerCollectionManager().RemoveCollectionElement(collElemData.GetId(), 1);
				
				// Расходуем элементы charge
				List<ChargeElementInfo> chargeElementInfos = data.Collection.GetChargeElementInfos();
				foreach (ChargeElementInfo info in chargeElementInfos) {
					Game.GetInventoryManager().GetOtherManager().RemoveItem(info.GetData().GetId(), info.GetCount());
					
					Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_CHARGE_ITEMS", info.GetCount()); 
				}
				
				// Создаём заряженную коллекцию
				Game.GetPlayerCollectionManager().AddCollection(data.Collection.GetId(), 1);
				
				// Отмечаем в game state, что последняя заряженная коллекция - эта
				Game.GetGameState().SetLastChargedCollection(data.Collection.GetId());
				
				// Обновляем quests
				Game.GetQuestManager().CompleteChargeCollectionsQuests();
				
				Singleton<CollectionPanel>.GetSingleton().AddChargedCollection(data.Collection.GetId());
				
				// Дёргаем за анимацию
				data.Parent.Animate();
				
				// Отправляем информацию об увеличении количества заряженных коллекций
				Game.GetGameCountersManager().IncreaseCounter("AC_CHARGE_N_COLLECTIONS", 1);
				
				// Отправка факта charge на Xcode analytics
				if (Singleton<XCODE>.GetSingleton()) {
					// The analytics event is sent only when the singleton exists.
					Singleton<XCODE>.GetSingleton().SendCollectionCharged(data.Collection.GetId());
				}
				
				// Quest hook: for collection "C00001", if quest "MQ0006" is running, its
				// controller shows the final dialog.
				if (data.Collection.GetId() == "C00001") {
					// Квест - показать финальный диалог
					Veltafen.Quests.Quest quest = Game.GetQuestManager().GetQuest("MQ0006");
					if (quest.IsRunning()) {
						Game.GetManualManager().GetMQ0006Controller().ShowFinalDialog();
					}
				}
			}
		}
	}
}
