/*
 * Reward panel shown after a collection is charged: Create instantiates the prefab, initializes it
 * with a collection id and shows it. Controls.Init looks up that collection, shows its name, its
 * silver and experience reward counts and the bonus difference for each, and wires the take
 * button. Pressing take grants the rewards once and hides the panel. When the hide transition
 * ends, the panel removes its window-state entry and darkening layer and destroys its object;
 * OnDestroy then drops references and unloads the prefab.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Панель награждения за полную заряду коллекции.
/// </summary>
[AddComponentMenu("Game/Collection/Charged Collection Reward Panel"), 
RequireComponent(typeof(UIPanel))]
public class ChargedCollectionRewardPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<string>
{
	/// <summary>
	/// Key under which the panel registers itself in the window state while shown.
	/// </summary>
	public const string PANEL_NAME = "CHARGED_COLLECTION_REWARD_PANEL";
	[SerializeField]
	Controls controls;               // Контролы
	
	DarkTextureManager dark = new DarkTextureManager();  // Затемняющий слой
	
	/// <summary>
	/// Инициализация
	/// </summary>
	public void Init(string initData)
	{
		controls.Init(initData, this);
	}
	
	/// <summary>
	/// Показать панель
	/// </summary>
	public void Show(System.Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);
		
		// The darkening layer is placed one unit behind the panel in z.
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1.0f));

		// The temporary delegate fires when the transition ends, so completeAction runs after the
		// panel has finished appearing.
		this.Panel().AddTempTransitionDelegate((p, t) => {
			if (completeAction != null)
				completeAction();
		});
		
		if (Singleton<SoundManager>.GetSingleton())
			Singleton<SoundManager>.GetSingleton().PlayWindowAppear();
		
		this.Panel().BringInForward();
	}
	
	/// <summary>
	/// Спрятать панель
	/// </summary>
	public void Hide(System.Action<object> completeAction)
	{
		// Cleanup waits for the dismiss transition to finish, then unregisters the window, removes
		// the dark layer, calls back and destroys the object.
		this.Panel().AddTempTransitionDelegate((p, t) => {
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			dark.Destroy();
			
			if (completeAction != null)
				completeAction(null);
			
			Destroy(gameObject);
		});
		
		if (Singleton<SoundManager>.GetSingleton())
			Singleton<SoundManager>.GetSingleton().PlayWindowDisappear();
		
		this.Panel().DismissForward();
	}
	
	public GameObject GetGameObject() { return gameObject; }
	
	public static void Create(string collectionId)
	{
		var go = ObjectUtils.CreateGameObject(PrefabsHolder.GetChargedCollectionRewardPanelPrefab(), 0.0f, 120.0f, -30.0f);
		go.GetComponent<ChargedCollectionRewardPanel>().Init(collectionId);
		go.GetComponent<ChargedCollectionRewardPanel>().Show(null);
	}
	
	void OnDestroy()
	{
		// Drops the control references and the controls object, then unloads the panel prefab
		// through PrefabsHolder.
		controls.panelText = null;
		controls.silverCount = null;
		controls.expCount = null;
		controls.takeButton = null;
		controls.expModText = null;
		controls.silverModText = null;
		
		controls = null;
		
		dark = null;
		
		PrefabsHolder.UnloadChargedCollectionRewardPanelPrefab();
	}
	
	/// <summary>
	/// Контролы
	/// </summary>
	[Serializable]
	public class Controls : BaseViewControls<string> // передача id коллекции(строкой)
	{
		public SpriteText panelText;            // текст по центру
		public SpriteText silverCount;          // Сумма выдачи в серебре
		public SpriteText expCount;         // Выдача опыта
		public SpriteText expModText;
		public SpriteText silverModText;

		public UIButton takeButton;
		
		SilverReward silverReward;				// Серебрянная награда
		ExpReward expReward;					// Опытная награда
		/// <summary>
		/// Set on the first take press, so later presses return before granting anything again.
		/// </summary>
		bool rewardTaken;

		/// <summary>
		/// Иниициализация, выдача наград
		/// </summary>
		public override void Init(string data, IGameObject parent)
		{
			base.Init(data, parent);
			
			// Grab the collection and display its name and reward
			CollectionData collection = Veltafen.DataResources.Res.GetCollectionDataManager().GetCollectionData(data); // передача id коллекции из InitData
			string textFormat = TextUtils.ReplaceVar(Localization.GetText("charged_collection_reward_panel_text"), "%collection%", collection.GetName());
			panelText.Text = textFormat;
			
			// Get the reward
			silverReward = collection.GetRewards().GetRewardOfType<SilverReward>(RewardType.silver);
			expReward = collection.GetRewards().GetRewardOfType<ExpReward>(RewardType.exp);
			
			if (silverReward != null) {
				silverCount.Text = silverReward.GetCount().ToString(); //Количество серебра в коллекции
			}
			else {
				silverCount.Text = "0";
			}
			
			if (expReward != null) {
				expCount.Text = expReward.GetCount().ToString(); //Выдача количества опыта в коллекции
			}
			else {
				expCount.Text = "0";
			}
			
			// The bonus shown is the modified value minus the base count. Example: exp 100
			// modified to 120 shows +20 in dark green, modified to 90 shows -10 in red; a missing
			// reward gives 0.
			int expModValue = (expReward != null) ? GamePlay.GetExpBonusModifiedValue(expReward.GetCount()) - expReward.GetCount() : 0;
			int silverModValue = (silverReward != null) ? GamePlay.GetSilverBonusModifiedValue(silverReward.GetCount()) - silverReward.GetCount() : 0;
			
			if (expModValue != 0) {
				expModText.Text = ((expModValue > 0) ? "+" : "-") + (Math.Abs(expModValue)).ToString();
				if (expModValue > 0) {
					expModText.SetColor(new Color(18.0f / 0xFF, 57.0f / 0xFF, 18.0f / 0xFF, 1.0f));
				}
				else {
					expModText.SetColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
				}
			}
			else {
				// With no bonus, the modifier text is cleared and the count label is moved down by
				// 14 units.
				expModText.Text = string.Empty;
				expCount.transform.localPosition = 
					new Vector3(expCount.transform.localPosition.x, expCount.transform.localPosition.y - 14.0f, expCount.transform.localPosition.z);
			}
			
			// Same rules as for experience, applied to silver.
			if (silverModValue != 0) {
				if (silverModValue > 0) {
					silverModText.Text = "+" + (Math.Abs(silverModValue)).ToString();
					silverModText.SetColor(new Color(18.0f / 0xFF, 57.0f / 0xFF, 18.0f / 0xFF, 1.0f));
				}
				else {
					silverModText.Text = "-" + (Math.Abs(silverModValue)).ToString();
					silverModText.SetColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
				}
			}
			else {
				silverModText.Text = string.Empty;
				silverCount.transform.localPosition = 
					new Vector3(silverCount.transform.localPosition.x, silverCount.transform.localPosition.y - 14.0f, silverCount.transform.localPosition.z);
			}
			
			// Set up the take reward button
			takeButton.SetValueChangedDelegate(OnTake);
		}

		/// <summary>
		/// Сброс
		/// </summary>
		public override void Reset()
		{
			
		}

		///<summary>
		///Обработчик нажатия на кнопку  take
		///</summary> 
		
		void OnTake(IUIObject btn)
		{
			if (rewardTaken)
				return;
			rewardTaken = true;
			// Дать игроку его награду
			if (silverReward != null)
				Game.GetPlayerStats().AddSilver(silverReward.GetCount(), true);
			// Each reward is granted only if the collection defines it; the panel then hides
			// itself through the parent object.
			if (expReward != null)
				Game.GetPlayerStats().AddExp(expReward.GetCount(), true);
			
			// Убрить панель с екрана
			parent.GetGameObject().GetComponent<ChargedCollectionRewardPanel>().Hide(null);
		}
	}
}
