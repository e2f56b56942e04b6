using UnityEngine;

// Панель Помощь
public class Information : Singleton<Information> {
	public const string PANEL_NAME = "INFORMATION_PANEL";
	public UIButton closeButton;	// кнопка закрытия панели
	
	private bool visible;	// видима панель?

	private DarkTextureManager dark = new DarkTextureManager();	// фон для панели
	
	public _News newsPanel;		// панель новостей
	
	public bool IsVisible()
	{
		return visible;
	}

	// Init buttons
	public void Init()
	{
		closeButton.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			Hide(null);
		});
	}
	
	// по окончанию появления панели
	public void Show(System.Action completeAction = null)
	{
		// добваляем в стек открытых окон
		Game.GetWindowState().AddWindow(PANEL_NAME);
		
		// The delegate is temporary, so it fires once when "Bring In Forward" ends. It must be
		// added before StartTransition.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			// если есть делегат, то вызывать его
			if (completeAction != null)
			{
				completeAction();
			}

			// visible turns true only after the transition ends, so IsVisible is false while the
			// panel is animating in.
			visible = true;
			
			if (CrSettings.EnableNetworkFeature) {
				// The news panel is told once the panel is fully shown. With network features off,
				// no message is sent and the reference is cleared.
				newsPanel.gameObject.SendMessage("InformationWasShown", SendMessageOptions.DontRequireReceiver);	
			} else {
				newsPanel = null;
			}
		});
		
		dark.Create(new Vector3(0.0f, 0.0f, -29.0f));
		
		// если есть соуд, то включить соул
		if(SoundManager.GetSingleton(false)) {
				SoundManager.GetSingleton(false).PlayPanelAppear();
		}

		// Transition names must match those set up on this UIPanel.
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	// по окончанию убирания панели
	public void Hide(System.Action completeAction)
	{
		// Runs after "Dismiss Forward". The window leaves the stack and completeAction runs first,
		// then assets are unloaded and this object is destroyed.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			// удаляем из стека открытых окон
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			// если есть делегат, то вызывать его
			if (completeAction != null)
			{
				completeAction();
			}
			
			dark.Destroy();
			
			visible = false;
			
			// выгрузка всех ассетов
			MemoryManager.GetSingleton(false).Unload();
			
			// уничтожение текущего
			Destroy(gameObject);
		});
		
		// если есть соуд, то включить соул
		if(SoundManager.GetSingleton(false)) {
				SoundManager.GetSingleton(false).PlayPanelDisappear();
		}

		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	
	// при уничтожении Помощи
	void OnDestroy()
	{
		closeButton = null;		// кнопка закрытия
		dark = null;			// темный фон
		newsPanel = null;		// панель новостей
		
		// выгрузка префаба
		PrefabsHolder.UnloadHelpPanelPrefab();
	}
}
