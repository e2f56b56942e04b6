/*
 * Shows a pulsing bonus button with a countdown to the end of the 48-hour first-purchase window.
 * isVisible changes only when a show or hide transition completes, and calls made during a
 * transition are ignored. Update redraws the hours, minutes and seconds from the controller's
 * start date.
 */
using System;
using UnityEngine;

public class FirstPurchaseBonusNotifier : MonoBehaviour
{
	private bool isVisible = false;
	
	[SerializeField]
	public SpriteText timerText_hours;
	
	[SerializeField]
	public SpriteText timerText_minutes;
	
	[SerializeField]
	public SpriteText timerText_seconds;
	
	private TimeSpan ts;
	
	private int s;
	
	private int s1;
	
	private int s2;
	
	private int s3;
	
	private float timerDuration = 15.2f;
	
	private float innerTimer = 0;

	[SerializeField]
	private UIButton btnAction;
	
	public void Init(Action clickAction)
	{
		btnAction.SetValueChangedDelegate((btn) => { 
			if (clickAction!= null)
				clickAction();});
		
		btnAction.GetComponent<LoopPulse>().Animate(Vector3.one * 0.8f, Vector3.one * 1.0f, 2);
		UnityEngine.Debug.Log("First Purchase Bonus Notifier : Init : Init");
	}
	
	public void Show()
	{
		UnityEngine.Debug.Log("First Purchase Bonus Notifier : Show : Show");
		if (!isVisible
		    && !this.Panel().IsTransitioning)
		{
			this.Panel().AddTempTransitionDelegate((p, t) => {
				isVisible = true;
			});
			
			this.Panel().BringInForward();		
		}
	}
	
	public void Hide()
	{
		UnityEngine.Debug.Log("First Purchase Bonus Notifier : Hide : Hide");
		if (isVisible 
		    && !this.Panel().IsTransitioning)
		{
			this.Panel().AddTempTransitionDelegate((p, t) => {
				isVisible = false;
			});
			
			this.Panel().DismissForward();		
		}
	}
	
	public bool IsVisible()
	{
		return isVisible;
	}
	
	private void Start()
	{
		UnityEngine.Debug.Log("First Purchase Bonus Notifier : Start : START");
		innerTimer = 0;
	}
	
	private void Update()
	{
		if (IsVisible())
		{
			// innerTimer counts up and returns to 0 after each second, so the time is recalculated
			// roughly once a second, not every frame.
			if (innerTimer < 0.1f)
			{
				// 172800 s equals 48 hours, which matches the controller's 2880-minute limit.
				timerDuration = 172800f - (float)(DateTime.Now - FirstPurchaseBonusController.GetSingleton().GetStartOfBonusDate()).TotalSeconds;
				
				if (timerDuration <= 1)
				{
					timerText_hours.Text = string.Empty;
					
					timerText_minutes.Text = string.Empty;
					
					timerText_seconds.Text = string.Empty;
					
					Hide();
				}
				
				ts = TimeSpan.FromSeconds(timerDuration);
				
				// Hours come from TotalHours, so they can go past 23; for example, 47:59:59
				// appears early in the window.
				s1 = (int)ts.TotalHours;
				s2 = ts.Minutes;
				s3 = ts.Seconds;
				timerDuration = (float)ts.TotalSeconds;
				
				timerText_hours.Text = string.Format("{0:00}", s1);
				timerText_minutes.Text = string.Format("{0:00}", s2);
				timerText_seconds.Text = string.Format("{0:00}", s3);
			}
			
			innerTimer += Time.deltaTime;
			
			if (innerTimer >= 1)
			{
				innerTimer = 0;
			}
		}
	}
}
