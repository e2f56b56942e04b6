using System;
using Veltafen.DataResources;
using UnityEngine;

/// <summary>
/// Charge элемента информация панель (отображение нужных ингредиентов с кнопкой выбора действия для получения элемента, точка входа при указании пользователем на элемент)
/// </summary>
[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Panel")]
public class ChargeElementInfoPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<ChargeElementInfoPanel.InitData>
{
	public const string PANEL_NAME = "CHARGE_ELEMENT_INFO_PANEL";
	public Controls controls;			// Контролы экрана
	
	// Входные данные для конструирования
	public class InitData
	{
		public ChargeElementInfo Info1 { get; set; }			// Первый элемент для charge
		public ChargeElementInfo Info2 { get; set; }			// Второй элемент для charge
	}
	
	DarkTextureManager dark = new DarkTextureManager();  // Затемняющий слой
	
	/// <summary>
	/// Инициализация
	/// </summary>
	public void Init(ChargeElementInfoPanel.InitData initData)
	{
		// Info1 and Info2 must both be non-null here; the log line dereferences them before the
		// controls are built.
		Debug.Log("init with info: " + initData.Info1.GetId() + "," + initData.Info2.GetId());
		
		controls.Init(initData, this);		
	}
	
	/// <summary>
	/// Показать панель
	/// </summary>
	public void Show(System.Action completeAction)
	{
		// The window is registered before the transition starts, so other screens see it as open
		// while it animates in.
		Game.GetWindowState().AddWindow(PANEL_NAME);
		
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1.0f));

		// The delegate is temporary and fires once when the transition ends, so completeAction
		// runs after the panel is fully shown.
		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
			if (completeAction != null)
				completeAction();
		});
		
		if (Singleton<SoundManager>.GetSingleton())
			Singleton<SoundManager>.GetSingleton().PlayWindowAppear();

		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	/// <summary>
	/// Спрятать панель
	/// </summary>
	public void Hide(System.Action<object> completeAction)
	{
		// Unregistering, removing the dark layer and destroying the object all wait for the
		// dismiss transition to finish, so the panel stays registered while it fades out.
		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			dark.Destroy();
			
			if (completeAction != null)
				completeAction(null);
			
			// Destroying here ends the panel's life; callers must not reuse it after Hide.
			Destroy(gameObject);
		});
		
		if (Singleton<SoundManager>.GetSingleton())
			Singleton<SoundManager>.GetSingleton().PlayWindowDisappear();
		
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	[Serializable]
	public class Controls : BaseViewControls<InitData>
	{
		public ChargeElementInfoView view1;			// Отображение первого элемента
		public ChargeElementInfoView view2;			// Отображение второго элемента
		
		public UIButton closeButton;				// Кнопка закрыть
		

		public override void Init(InitData data, IGameObject parent)
		{
			base.Init(data, parent);
			
			view1.Init(data.Info1);
			view2.Init(data.Info2);
			
			closeButton.SetValueChangedDelegate(OnClose);
		}
		
		public override void Reset()
		{
			view1.ResetView();
			view2.ResetView();
			
			closeButton.SetValueChangedDelegate(null);
		}
		
		void OnClose(IUIObject btn)
		{
			// The close button hides the panel that owns these controls, found through the
			// parent's game object.
			parent.GetGameObject().GetComponent<ChargeElementInfoPanel>().Hide(null);
		}
	}
}
