using UnityEngine;
using System;

using Veltafen.DataResources;

/** Класс, который отвечает за всплывающее окно со скидкой.*/
public class DiscountPanel : Singleton<DiscountPanel>, IPanel, IHudPanel<object>
{

	/// <summary>
	/// Same key as in DiscountController; it is not read in this class.
	/// </summary>
	private const string DATE_KEY = "DISCOUNT_LAST_DATE";
	
	/*Имя всплывающего окна*/
	public const string PANEL_NAME = "DISCOUNT_PANEL";
	
	/*Кнопки для закрытия и для перехода на экран покупки*/
	[SerializeField]
	private UIButton closeButton;
	[SerializeField]
	private UIButton getNowButton;
	/* Таймер*/
	public SpriteText timerText_hours;
	public SpriteText timerText_minutes;
	
	/* И темная поволока, чтобы наглядно показать игроку, что панель активна*/
	DarkTextureManager dark = new DarkTextureManager();
	
	private float timerDuration = 15.2f;
	private float curTime;
	/* Текущее время*/
	private TimeSpan ts;
	private int s;
	private int s1;
	private int s2;
	private float innerTimer;

	public void Init(object initData)
	{
		/* Установка событий нажатия на кнопки*/
		closeButton.SetValueChangedDelegate(OnClose);
		getNowButton.SetValueChangedDelegate(OnGetNow);
	}
	
	/* Тут процесс показа и скрытия панели*/
	public void Show(Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1.0f));
		
		this.Panel().AddTempTransitionDelegate((p, t) => {
			if (completeAction != null)
				completeAction();
		});
		if(SoundManager.GetSingleton()) SoundManager.GetSingleton().PlayPanelAppear();
		this.Panel().BringInForward();
	}
	
	
	public void Hide(Action<object> completeAction)
	{
		this.Panel().AddTempTransitionDelegate((p, t) => {
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			if (completeAction != null)
				completeAction(null);
			Destroy(gameObject);
		});

		if(SoundManager.GetSingleton()) SoundManager.GetSingleton().PlayPanelDisappear();
		this.Panel().DismissForward();
	}
	
	/* Действия на нажатие кнопок*/
	
	/* 1. Кнопка закрытия - просто закрыть*/
	void OnClose(IUIObject btn)
	{
		Hide(null);
	}
		
	/* 2. Кнопка перехода в магазин - закрыть окно и открыть магаз.*/
	void OnGetNow(IUIObject btn)
	{
		Bank.ShowBank();
		Hide(null);

	}
	
	public static void Create()
	{
		GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetDiscountPanelPrefab(), 0.0f, 20.0f, -35.0f);
		go.GetComponent<DiscountPanel>().Init(null);
		go.GetComponent<DiscountPanel>().Show(null);
	}
	
	/* Конец процесса скрытия*/
	
	
	/* Определение текущего времени*/
	void Start ()
	{
		// The countdown is taken once at start and then decremented by frame time rather than
		// reread from the clock.
		timerDuration = (float)(DiscountController.GetSingleton().GetDiscountEndDate() - DateTime.Now).TotalSeconds;
		curTime = timerDuration;
		
		innerTimer = 0f;
	}
	
	/* Математика таймера - точное время до конца скидки, с точностью до секунд.*/
	void Update ()
	{
		// Hides when the countdown goes below zero.
		if (curTime < 0f) {
			enabled = false;
			Hide(null);
		}
		
		// Refreshes text once per second, in the first 0.1 seconds of each cycle.
		if (innerTimer < 0.1f) {
			ts = TimeSpan.FromSeconds(curTime);
			// TotalHours keeps days in the hour count: 90000 seconds shows 25 hours and 0 minutes.
			s1 = (int)ts.TotalHours;
			s2 = ts.Minutes;
			
			timerText_hours.Text = string.Format ("{0:00}" , s1);
			timerText_minutes.Text = string.Format ("{0:00}" , s2);
		} 
		
		curTime -= Time.deltaTime;
		innerTimer += Time.deltaTime;
		if (innerTimer >= 1f) {
			innerTimer = 0f;
		}
	}
}
