/*
 * A modal panel listing the daily rewards. Create builds it from a prefab, and Init marks each
 * view received or not against the current day. Show registers the window name and dims the
 * background. Either close button pays the current day's reward and bumps a counter. Hide then
 * unregisters the window, removes the dimming and destroys the object once the dismiss transition
 * ends.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Game/DailyBonus/Panel")]
[RequireComponent(typeof(UIPanel))]
public class DailyBonusPanel : Singleton<DailyBonusPanel>, IPanel, IHudPanel<object>
{
	public const string PANEL_NAME = "DAILY_BONUS_PANEL";
	
	public DailyBonusView[] views;
	public UIButton closeButton;
	public UIButton closeSmallButton;
	public GameObject plancCurrentDay;
	int currentDayNumber;
	DarkTextureManager dark = new DarkTextureManager();
	
	public void Init(object initData)
	{
		// The boxed initData must be an int from 1 to views.Length, because day 1 maps to
		// views[0]. The marker is placed 10 units right of that view's x.
		currentDayNumber = (int)initData;
		plancCurrentDay.transform.localPosition = new Vector3(views[currentDayNumber - 1].transform.localPosition.x + 10.0f, plancCurrentDay.transform.localPosition.y, plancCurrentDay.transform.localPosition.z);
		foreach (DailyBonusView view in views) {
			// A view counts as received when its day is at or before today, so day 3 colours days
			// 1 to 3 and grays the rest.
			view.Init(new DailyBonusView.Data(){BonusData = Res.GetDailyBonusManager().GetDailyBonusData(view.GetDay()), Received = view.GetDay() <= currentDayNumber ? true : false});
		}
		
		closeButton.SetValueChangedDelegate(OnClose);
		closeSmallButton.SetValueChangedDelegate(OnClose);
	}
	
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
		// Unregistering, removing the dimming and destroying the object wait for the end of the
		// dismiss transition.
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
	
	void OnClose(IUIObject btn)
	{
		// Detaching both buttons first stops a second click from paying the reward again while the
		// hide transition runs.
		closeButton.SetValueChangedDelegate(null);
		closeSmallButton.SetValueChangedDelegate(null);
		DailyBonusData bonus = Res.GetDailyBonusManager().GetDailyBonusData(currentDayNumber);
		if (bonus.GetMoneyType() == MoneyType.silver)
			Game.GetPlayerStats().AddSilver(bonus.GetCount(), false);
		else if (bonus.GetMoneyType() == MoneyType.gold)
			Game.GetPlayerStats().AddGold(bonus.GetCount(), false);
		
		Debug.Log(" Daily bones day: " + bonus.GetDay());
		// Days 3 and 5 also grant one inventory tool each, on top of the money.
		if (bonus.GetDay() == 3) {
			Game.GetInventoryManager().GetToolManager().AddItem("T001", 1);
		}


		if (bonus.GetDay() == 5)
		{
			Game.GetInventoryManager().GetToolManager().AddItem("T002", 1);
		}
        Game.GetGameCountersManager().IncreaseCounter("AC_EVERY_DAY_BONUS_COUNTER",1);
                        
        Hide(null);
	}
	
	public static void Create(int day)
	{
		GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetDailyBonusPanelPrefab(), 0.0f, 120.0f, -70.0f);
		go.GetComponent<DailyBonusPanel>().Init(day);
		go.GetComponent<DailyBonusPanel>().Show(null);
	}
	
	void OnDisable()
	{
		// Removes the window name when the object is disabled without Hide, so window checks do
		// not keep seeing the panel.
		if(Game.GetWindowState().ExistWindow(PANEL_NAME))
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
	}

    private void OnDestroy()
    {
		dark = null;
		views = null;
		closeButton = null;
		closeSmallButton = null;
        // Unloads the prefab once the panel is gone; the next Create requests it again.
        PrefabsHolder.UnloadDailyBonusPanelPrefab();
    }
}
