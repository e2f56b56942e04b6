/*
 * Runs a 48-hour first-purchase bonus window and the notifier icon that opens its panel. A saved
 * value of "READY" starts the window at the next level load for players at level 5 or above; any
 * other saved value is parsed as the start date. FirstPurchaseBonusIsValid then decides whether
 * the icon shows, and it only shows in hallway or cabinet scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

public class FirstPurchaseBonusController : Singleton<FirstPurchaseBonusController>
{
	private const string DATE_KEY = "FIRST_PURCHASE_BONUS_START_DATE";

	private string antientDate = "02/01/1900 19:30:00";

	private string futureDate = "12/12/2913 19:30:00";

	private bool IsFirstPurchaseBonusValid;
	
	private static bool started = false;
	
	private DateTime startOfBonusDate;
	
	private DateTime currentDate;
	
	[SerializeField]
	private FirstPurchaseBonusNotifier notifierIcon;
	
	private static System.Action rb;
	
	/// <summary>
	/// The static flag keeps the first instance across scene loads and destroys later duplicates.
	/// The start date begins at antientDate, which is far enough back to fail the 2880-minute
	/// check.
	/// </summary>
	private void Awake()
	{
		if (!started)
		{
			started = true;
			notifierIcon.Init(()=>{
				if (!Game.GetWindowState().ExistWindows())
				{
					FirstPurchaseBonusPanel.Create();
				}
			});

			startOfBonusDate = DateTime.Parse(antientDate);
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			
			return;
		}			
	}
	
	private void OnLevelWasLoaded(int lvl)
	{
		if (!Singleton<GameController>.GetSingleton().GameInitialized)
		{
			return;
		}
		
		// "READY" is replaced with the current date when the window starts, so this branch runs
		// only once per start.
		if (SaveManager.HasKey(DATE_KEY) && SaveManager.GetString(DATE_KEY, string.Empty) == "READY")	
		{
			if (Game.GetPlayerStats().GetLevel() >= 5)
			{
				StartCoroutine(CorShowDiscountPanel());
				
				startOfBonusDate = DateTime.Now;
				SaveManager.SetString(DATE_KEY, startOfBonusDate.ToString(), true);
			}
		}
		else
		{
			if (Game.GetPlayerStats().GetLevel() >= 5)
			{
				startOfBonusDate = DateTime.Parse(SaveManager.GetString(DATE_KEY, antientDate));
			}
		}
		
		if (FirstPurchaseBonusIsValid())
		{
			if (IsValidLocationForIcons())
			{
				if (!notifierIcon.IsVisible())
					notifierIcon.Show();
			}
			else if (notifierIcon.IsVisible())
			{
				notifierIcon.Hide();
			}
		}
		else if (notifierIcon.IsVisible())
		{
			notifierIcon.Hide();
		}
	}
	
	/// <summary>
	/// Polls once per second until the scene is a hallway or cabinet. It then waits in 0.1 s steps
	/// until no window is open, and opens the panel unless it is already registered.
	/// </summary>
	private IEnumerator CorShowDiscountPanel()
	{
		if (Game.GetPlayerStats().GetLevel() >= 5)
		{
			
			while (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) != LocationType.hallway
			       && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) != LocationType.cabinet)
			{
				
				
				yield return new WaitForSeconds(1.0f);
			}
			
			do 
			{
				yield return new WaitForSeconds(0.1f);
				
			} while (Game.GetWindowState().ExistWindows());
			
			if (!Game.GetWindowState().ExistWindow("FIRST_PURHASE_BONUS_PANEL"))
			{
				FirstPurchaseBonusPanel.Create();
				IsFirstPurchaseBonusValid=true;
			}
		}
	}
	
	private bool IsValidLocationForIcons()
	{
		if (!Singleton<GameController>.GetSingleton())
		{
			return false;
		}
		
		if (!Singleton<SceneManager>.GetSingleton())
		{
			return false;
		}
		
		if (!Singleton<GameController>.GetSingleton().GameInitialized)
		{
			return false;
		}
		
		LocationType locType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
		
		return locType == LocationType.cabinet || locType == LocationType.hallway;
	}
	
	public void ShowPanel()
	{
		StartCoroutine(CorShowDiscountPanel());
	}

	/// <summary>
	/// The 2880 minutes equal 48 hours. A start 2879 minutes ago is still valid; one 2880 minutes
	/// ago is not.
	/// </summary>
	public bool FirstPurchaseBonusIsValid()
	{		
		int minutes = (int)(DateTime.Now - startOfBonusDate).TotalMinutes;

		if (minutes >= 2880 || !SaveManager.HasKey(DATE_KEY) || Game.GetPlayerStats().GetLevel() < 5)
			return false;

		return true;
	}

	public DateTime GetStartOfBonusDate()
	{
		return startOfBonusDate;
	}

	/// <summary>
	/// Saving antientDate makes the window invalid and stops the "READY" branch from running.
	/// </summary>
	public void ResetFirstPurchaseBonus()
	{
		SaveManager.SetString(DATE_KEY, antientDate, true);
		
		startOfBonusDate = DateTime.Parse(antientDate);
		
		if (notifierIcon.IsVisible())
		{
			notifierIcon.Hide();
		}
	}
}
