/*
 * Keeps one persistent instance that, when the daily bonus setting is on, checks on a loop whether
 * a bonus is due. A bonus is due when quest generation is allowed and no window is open. The
 * streak day (1 to 5) and the time of the last award are kept under two save keys. When a bonus is
 * due, the new day and time are saved first, and the panel opens once the player is in a hallway
 * or hangar and every other window has closed.
 */
using System;
using System.Collections;
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Game/DailyBonus/Controller")]
public class DailyBonusController : MonoBehaviour 
{
	const string DATE_KEY = "DAILY_BONUS_DATE";
	const string DAY_KEY = "DAILY_BONUS_DAY";
	/// <summary>
	/// Static, so it survives scene loads: the first Awake keeps its object, and any copy created
	/// later destroys itself.
	/// </summary>
	static bool started = false;
	void Awake()
	{
		if (!started) {
			started = true;
			DontDestroyOnLoad(gameObject);
			if(CrSettings.EnableDailyBonus)
				StartCoroutine(CorProcess());
		}
		else {
			Destroy(gameObject);
		}
	}
	
	IEnumerator CorProcess()
	{
		yield return new WaitForSeconds(3f);
		// Endless loop: each pass waits 30 seconds when quest generation is allowed and 20 seconds
		// when it is not.
		while(true)
		{
			if(Game.GetManualManager().IsQuestsGenerationAllowed())
			{
				yield return new WaitForSeconds(10f);
				if(!Game.GetWindowState().ExistWindows())
				{
					yield return StartCoroutine(CorHandleDailyBonus());
				}
			}
			yield return new WaitForSeconds(20f);
		}
	}
	
	IEnumerator CorHandleDailyBonus()
	{
		if(!SaveManager.HasKey(DATE_KEY)) {
			WriteLastDateAndDay(1);
			yield return StartCoroutine(CorShowDailyBonusPanel(1));
		}
		else {
			// A date that cannot be read, such as one saved under another language setting, reads
			// as DateTime.MinValue, so the streak restarts.
			DateTime oldDate;
			DateTime.TryParse(SaveManager.GetString(DATE_KEY, DateTime.Now.ToString()), out oldDate);
			int oldDay = SaveManager.GetInt(DAY_KEY, 1);
			// Days counts whole elapsed days. For example, saved at 10:00 yesterday and checked at
			// 09:59 today gives 0, so nothing happens. Zero or negative values leave the save
			// untouched.
			int daysCount = (DateTime.Now - oldDate).Days;
			if (daysCount == 1) {
				oldDay++;
				// Wraps the streak, so day 5 is followed by day 1.
				if (oldDay > 5)
					oldDay = 1;
				// Saving before the panel opens makes the next check within 24 hours count 0 days,
				// even while the panel is still waiting to appear.
				WriteLastDateAndDay(oldDay);
				yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
			}
			else if (daysCount > 1) {
				oldDay = 1;
				WriteLastDateAndDay(1);
				yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
			}
		}
	}
	
	IEnumerator CorHandleMinutesBonus()
	{
		if(!SaveManager.HasKey(DATE_KEY)) {
			WriteLastDateAndDay(1);
			yield return StartCoroutine(CorShowDailyBonusPanel(1));
		}
		else {
			DateTime oldDate = DateTime.Parse(SaveManager.GetString(DATE_KEY, DateTime.Now.ToLongDateString()));
			int oldDay = SaveManager.GetInt(DAY_KEY, 1);
			int minutesCount =(DateTime.Now - oldDate).Minutes;

			print("old day: " + oldDate);
			print("now day: " + DateTime.Now);
	
			if (minutesCount == 1) {
				oldDay++;
				if (oldDay > 5)
					oldDay = 1;
				WriteLastDateAndDay(oldDay);
				yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
			}
			else if (minutesCount > 1) {
				oldDay = 1;
				WriteLastDateAndDay(1);
				yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
			}
		}
	}
	
	
	void WriteLastDateAndDay(int day)
	{
		SaveManager.SetString(DATE_KEY, DateTime.Now.ToString(), true);
		SaveManager.SetInt(DAY_KEY, day);
	}
	
	IEnumerator CorShowDailyBonusPanel(int day)
	{
		if(Game.GetManualManager().IsQuestsGenerationAllowed()) {
			// Polls once a second until the scene is a hallway or hangar, then every 0.1 seconds
			// until no window is open. The name check stops a second panel opening.
			while (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) != LocationType.hallway &&
				Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) != LocationType.hangar) {
				yield return new WaitForSeconds(1f);
			}
			do {
				yield return new WaitForSeconds(0.1f);
			} while (Game.GetWindowState().ExistWindows());
			if(!Game.GetWindowState().ExistWindow(DailyBonusPanel.PANEL_NAME))
			{
				DailyBonusPanel.Create(day);
				if(XCODE.GetSingleton()) {
					XCODE.GetSingleton().SendDailyBonusEvent(day);
				}
			}
		}
	}
	
	/// <summary>
	/// Advances and saves the day and opens the panel at once, skipping the date and location
	/// checks.
	/// </summary>
	public void DailyBonusTest()
	{
		int day = SaveManager.GetInt(DAY_KEY, 1);
		
		day++;
		if (day > 5)
			day = 1;
		
		Debug.Log(" Bonus day is: " + day);
		WriteLastDateAndDay(day);
		DailyBonusPanel.Create(day);
	}
}
