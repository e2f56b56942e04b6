using UnityEngine;
using System.Collections;
using System;

using Veltafen.DataResources;


/// <summary> Контроллер скидок.</summary> 
public class DiscountController : Singleton<DiscountController>
{
	private const string DATE_KEY = "DISCOUNT_LAST_DATE";
	private const string END_OF_DISCOUNT_DATE_KEY = "END_OF_DISCOUNT_DATE";
	private const string START_OF_DISCOUNT_DATE_KEY = "START_OF_DISCOUNT_DATE";
	// Url from where we can get discount end time
	private static readonly string url_end = CrSettings.ServerUrl + "stock_date.php";
	private static readonly string url_start = CrSettings.ServerUrl + "stock_date_start.php";
	
	private string testDate = "02/18/2016 19:30:00";
	// Antient date - for sure :)
	private string antientDate = "02/01/1900 19:30:00";
	// Future date which will be rewrite from server response
	private string futureDate = "12/12/2913 19:30:00";
	
	private string endOfDiscount;
	private string startOfDiscount;
	private DateTime endOfDiscountDate;
	private DateTime startOfDiscountDate;
	private DateTime currentDate;
	
	[SerializeField]
	private DiscountNotifierPanel discountIcon;

	
	/// <summary>
	/// Static flag keeps one controller alive across scene loads; duplicates destroy themselves.
	/// </summary>
	static bool started = false;
	static Action qu;
	
	void Awake()
	{
		if (!started) {
			started = true;
			
			/* Initialization of discount icon*/
			discountIcon.Init(() => { 
				if(!Game.GetWindowState().ExistWindows()) {
					Bank.ShowBank();
				} 
			});
			
			DontDestroyOnLoad(gameObject);
			
		} else {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Runs on every level load: fetches the end date, then the start date, saving each on success
	/// and using the saved value otherwise.
	/// </summary>
	IEnumerator OnLevelWasLoaded (int lvl)
	{
			
		WWW www = new WWW(url_end);
		yield return www;  
		if (www.error == null)
		{                   
			Debug.Log("Discount Controller : Discount data from url_end resieved=" + www.text); 

			endOfDiscount = www.text;
			// A response that is not a valid date throws here and stops the rest of this coroutine
			// for this load.
			endOfDiscountDate = DateTime.Parse(endOfDiscount);
			SaveManager.SetString(END_OF_DISCOUNT_DATE_KEY, endOfDiscountDate.ToString(), true);
			
			Debug.Log("Discount Controller : endOfDiscountDate=" + www.text); 
		} else {
			/* If we do not have an internet connection then we use the old save data.*/
			string tempDate = antientDate;
			if(SaveManager.HasKey(END_OF_DISCOUNT_DATE_KEY)) {
				tempDate = SaveManager.GetString(END_OF_DISCOUNT_DATE_KEY, DateTime.Now.ToString());
			}
			endOfDiscountDate = DateTime.Parse(tempDate);
		}
		
		www = new WWW(url_start);
		yield return www;  
		if (www.error == null)
		{                   
			Debug.Log("Discount Controller : Discount data from url_start resieved=" + www.text); 
			
			startOfDiscount = www.text;
			startOfDiscountDate = DateTime.Parse(startOfDiscount);
			SaveManager.SetString(START_OF_DISCOUNT_DATE_KEY, startOfDiscountDate.ToString(), true);
			
			Debug.Log("Discount Controller : startOfDiscountDate=" + www.text);
			
		} else {
			/* If we do not have an internet connection then we use the old save data.*/
			string tempDate = futureDate;
			if(SaveManager.HasKey(START_OF_DISCOUNT_DATE_KEY)) {
				tempDate = SaveManager.GetString(START_OF_DISCOUNT_DATE_KEY, DateTime.Now.ToString());
			}
			startOfDiscountDate = DateTime.Parse(tempDate);
			
		}

		Debug.Log("Discount Controller : On Level Was Loaded : Discount On Level Was Loaded");

		/* Let's go to check the conditions and whether to show a pop-up window or not... and buttons.*/
		if(IsValidLocationForIcons()) { // If the condition is set, the function returns true
			if(DiscountIsValid()) { // If the condition is set, the function returns true
				// The popup appears at most once per elapsed whole day since it was last shown,
				// and only from level 6 while quests are allowed.
				bool temp_check = SaveManager.HasKey(DATE_KEY);
				
				/* If player is here first time*/
				if(! temp_check) {
					// If we currently have time to do quests.
					if (Game.GetManualManager().IsQuestsGenerationAllowed() && Game.GetPlayerStats().GetLevel() >= 6) {
						
						Debug.Log("Discount Controller : On Level Was Loaded : Discount Before Write Date");
						
						/* Show popup */
						yield return StartCoroutine(CorShowDiscountPanel());
						
						/* Write new data */
						WriteLastDate();
					} 
										
				} else {
					/* The player is here at least once*/
					string temp = SaveManager.GetString(DATE_KEY, DateTime.Now.ToString());
					DateTime oldDate = DateTime.Parse(temp);
					int daysCount = (DateTime.Now - oldDate).Days;

					if (daysCount >= 1 && Game.GetManualManager().IsQuestsGenerationAllowed() && Game.GetPlayerStats().GetLevel() >= 6) {
						
						Debug.Log("Discount Controller : On Level Was Loaded : Discount After Write Date");
						
						/*Show popup */
						yield return StartCoroutine(CorShowDiscountPanel());
						
						/* Write new data */
						WriteLastDate();
					} 
					
				}
				
				/* Icon*/

				if(! discountIcon.IsVisible())
				{
			    	discountIcon.Show();
				}
			} else {
				/* Icon*/
				if(discountIcon.IsVisible())
				{
			    	discountIcon.Hide();
				} 
			}
		} else {
	    	/* Icon*/
			if(discountIcon.IsVisible())
			{
			    discountIcon.Hide();
			}
		}
	}
	/* Showing a popup*/
	private IEnumerator CorShowDiscountPanel() 
	{
		if (Game.GetManualManager().IsQuestsGenerationAllowed()) {
			while (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) != LocationType.hallway &&
				Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) != LocationType.hangar) {
				yield return new WaitForSeconds(1f);
			}
			do {
				yield return new WaitForSeconds(0.1f);
			} while (Game.GetWindowState().ExistWindows());
			if(!Game.GetWindowState().ExistWindow(DiscountPanel.PANEL_NAME))
			{
				DiscountPanel.Create();
			}
		}
	}
	
	/* Записать дату последнего включения и захода в меню*/
	private void WriteLastDate()
	{
		SaveManager.SetString(DATE_KEY, DateTime.Now.ToString(), true);
	}
		
	/*Функция, возвращающая true, если мы в ангаре или в коридоре*/
	private bool IsValidLocationForIcons()
	{
		// Returns false until the game controller and scene manager exist and the game is
		// initialized.
		if (!GameController.GetSingleton()) return false;
		if (!SceneManager.GetSingleton()) return false;
		if (!GameController.GetSingleton().GameInitialized) return false;

		LocationType temp = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
		return (temp == LocationType.hangar || temp == LocationType.hallway);
	}
	
	public DateTime GetDiscountEndDate()
	{
		return endOfDiscountDate;
	}

	// Проверка на основе датах со стороны сервера, текущей даты и условий
	public bool DiscountIsValid()
	{
		int diffEnd = (int)(endOfDiscountDate - DateTime.Now).TotalMinutes;
		int diffStart = (int)(DateTime.Now - startOfDiscountDate).TotalMinutes;

		return ((diffStart >= 1 && diffEnd >= 1) && Game.GetManualManager().IsQuestsGenerationAllowed() && Game.GetPlayerStats().GetLevel() >= 6 && !FirstPurchaseBonusController.GetSingleton().FirstPurchaseBonusIsValid());
	}
}
