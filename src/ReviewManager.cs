using UnityEngine;
using Veltafen.PlayerAPI;
using Veltafen.DataResources;


/// <summary>
/// Manages review actions and leaves.
/// </summary>
[RequireComponent(typeof(PlayerStatsChangedHandler))]
public class ReviewManager : Singleton<ReviewManager>
{
	private const string REVIEW_STATUS_KEY = "REVIEW_STATUS";

	/// <summary>
	/// The created.
	/// </summary>
	private static bool created = false;
	
	// Use this for initialization
	void Awake()
	{
		// The static flag outlives scene loads, so a second copy from a reloaded scene destroys
		// itself and the handler is registered only once.
		if (!created)
		{
			created = true;
			DontDestroyOnLoad(gameObject);
			GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void OnPlayerStatsChanged(PlayerStatsParam psp)
	{
		if (psp.StatsType == StatsType.level)
		{
			StartCoroutine(CorReviewWnd(psp.Level));
		}
	}

	private System.Collections.IEnumerator CorReviewWnd(int lvl)
	{
		// чекам пока есть какие-либо окна
		while (Game.GetWindowState().ExistWindows())
		{
			yield return new WaitForSeconds(0.4f);
		}
		
		// Status 0 is never answered, 1 rated, 2 remind later, 3 declined; 1 and 3 suppress the
		// alert for good.
		int status = SaveManager.GetInt(REVIEW_STATUS_KEY, 0);
		if (status == 0)
		{
			// если лвл 10 или выше, показываем первое окно оценки
			if (lvl >= 10)
			{
				XCODE.GetSingleton(false).ShowReviewAlert();
			}
		}
		else if (status == 2)
		{
			// если напоминал оценить, то будет напоминать на каждом четном уровне
			if (lvl >= 10 && lvl%2 == 0)
			{
				XCODE.GetSingleton(false).ShowReviewAlert();
			}
		}
	}

	/// <summary>
	/// Called when review cancel.
	/// </summary>
	public void OnReviewCancel()
	{
		// уже не показывать
		SaveManager.SetInt(REVIEW_STATUS_KEY, 3);
	}

	/// <summary>
	/// Called when review rate.
	/// </summary>
	public void OnReviewRate()
	{
		// больше не показывать и открыть ссылку на оценку
		SaveManager.SetInt(REVIEW_STATUS_KEY, 1);
		Application.OpenURL(Settings.ReviewLink);
	}

	/// <summary>
	/// Called when review remind.
	/// </summary>
	public void OnReviewRemind()
	{
		// напоминать на каждом четном уровне
		SaveManager.SetInt(REVIEW_STATUS_KEY, 2);
	}
}
