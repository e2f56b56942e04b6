using UnityEngine;
using System;

/** Класс, который отвечает за то, чтобы показывать иконку со скидкой в правом нижнем углу*/
public class DiscountNotifierPanel : MonoBehaviour
{
	private bool isVisible;
	/// <summary>
	/// Placeholder duration; Show replaces it with the seconds left before the sale ends.
	/// </summary>
	private float timerDuration = 15.2f;
	private float innerTimer;
	private float curTime;
	private TimeSpan ts;
	
	/* Секунды для табло*/
	private int s;
	private int s1;
	private int s2;
	private int s3;
	
	public SpriteText timerText_hours;
	public SpriteText timerText_minutes;
	public SpriteText timerText_seconds;
	
	/*Кнопка, на которую нажимает игрок*/
	[SerializeField]
	private UIButton btnAction;
	
	/* Функция, вызываемая из DiscountController для установки действия на нажатие кнопки.*/
	public void Init(Action clickAction)
	{
		btnAction.SetValueChangedDelegate(btn => {
			if (clickAction != null)
				clickAction();
		});
		btnAction.GetComponent<LoopPulse>().Animate (0.8f * Vector3.one, 1f * Vector3.one, 2.0f);

		Debug.Log("Discount Notifier Panel: Init : Init");
	}
	
	/* Показать панельку */
	public void Show()
	{
		Debug.Log("Discount Notifier Panel: Show : Show");

		// Ignored while a transition runs, so a Show during a Hide is dropped rather than queued.
		if( ! isVisible && ! this.Panel().IsTransitioning)
		{
			Debug.Log("Discount Notifier Panel: Show : !isVisible");
			
			this.Panel().AddTempTransitionDelegate((p, t) => {
				Debug.Log("Discount Notifier Panel: Init : isVisible = true");
				// isVisible becomes true only after the appear transition ends, so Update does not
				// tick during it.
				isVisible = true;
			});

			timerDuration = (float)(DiscountController.GetSingleton().GetDiscountEndDate() - DateTime.Now).TotalSeconds;
			curTime = timerDuration;
		
			this.Panel().BringInForward();
		} 
	}
	
	/* Скрыть панельку */
	public void Hide()
	{
		Debug.Log("DISCOUNT NOTIFIER PANEL: Hide : Hide");

		if( isVisible && ! this.Panel().IsTransitioning)
		{
			Debug.Log("DISCOUNT NOTIFIER PANEL: Init : isVisible");
			
			this.Panel().AddTempTransitionDelegate((p, t) => {
				isVisible = false;
			});
		
			this.Panel().DismissForward();
		} 
		
	}
	
	/* Показана ли панелька?*/
	public bool IsVisible()
	{
		return isVisible;
	}
	
	void Start ()
	{
		Debug.Log("Discount Notifier Panel: Start : START");

		innerTimer = 0f;
	}
	
	
	void Update ()
	{
		if(IsVisible()) {
			// Text refreshes once per second: innerTimer counts up to 1 and resets, and only the
			// first 0.1 second window updates.
			if (innerTimer < 0.1f) {
				
				// Hides when one second or less remains; the value checked is the one from the
				// previous refresh.
				if (timerDuration <= 1f) {
					Hide();
				}
				
				/* Математика таймера - точное время до конца скидки, с точностью до секунд.*/
				ts = DiscountController.GetSingleton().GetDiscountEndDate() - DateTime.Now;
				// Hours use TotalHours so a countdown longer than a day shows, for example, 27
				// instead of 3.
				s1 = (int)ts.TotalHours; // Часы
				s2 = ts.Minutes; // Минуты
				s3 = ts.Seconds; // Секунды

				timerDuration = (float) ts.TotalSeconds;
				
				/* Добавляем ноль к минутам и к часам при необходимости.*/
				timerText_hours.Text = string.Format ("{0:00}" , s1);
				timerText_minutes.Text = string.Format ("{0:00}" , s2);
				timerText_seconds.Text = string.Format ("{0:00}" , s3);
			}
			
			innerTimer += Time.deltaTime;
			if (innerTimer >= 1f) {
				innerTimer = 0f;
			}
		}
	}
}
