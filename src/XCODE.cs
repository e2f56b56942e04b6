/*
 * A persistent singleton that holds platform hooks. Most of its tracking and dialog methods only
 * test for the macOS editor and change nothing. The rest do concrete work: they show a delayed
 * message box for a numeric report, forward review choices to ReviewManager, open the update link,
 * read and write SaveManager values and report network reachability. Awake keeps only the first
 * instance across scene loads and calls VerifyInternet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;

public class XCODE : Singleton<XCODE> 
{
	#region Fields

	private bool deviceIsJailBroken;
	/// <summary>
	/// GetIntervalAndClear returns this value and resets it to zero.
	/// </summary>
	private float healthInteraval = 0f;
	/// <summary>
	/// Both reachability fields start at -1. CheckNetInEditor sets editorInternetReachable to 1
	/// when its request succeeds and back to -1 on error.
	/// </summary>
	private int internetReachable = -1;
	private int editorInternetReachable = -1;
	private bool isStart = true;
	#endregion
	/// <summary>
	/// Static, so it survives the destruction of the first instance. Any later copy is destroyed in
	/// Awake.
	/// </summary>
	private static bool started = false;
	#region Methods
	/// <summary>
	/// Like the other tracking and dialog methods below, this method acts only under
	/// RuntimePlatform.OSXEditor. That branch holds no statements, so a call changes no state and
	/// its arguments are not read.
	/// </summary>
	public void MATTrackFirstPurchase (string item, float revenue)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void MATTrackRepeatPurchase (string item, float revenue)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void CreateMultiRequestDialog ()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	public void PlayVideo ()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void PlayVideoWithName (string nm)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void ShowUpdateAlert ()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}

	public void SendPurchaseForBuxesStats(int userId, string productId, int price, string moneyType)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			// Only the platform test and PlayerInitialized are evaluated, and the body under them
			// is empty.
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}

	public void SendPurchaseForCoinsStats(int userId, string productId, int price, string moneyType)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}

	public void SendBankPurchaseStats (int uid, string pid, int count, float realPrice, string moneyType)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void UploadBMT ()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}

	public void SendLoginEvent (int userId)	
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void SendNumberFriendsEvent (int userId, int numFriends)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void SendNewLevelEvent ()	
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendDailyBonusEvent (int day)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendUseToolEvent (string toolId, int version_game, int player_level)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRoomSuccessEvent (int roomId)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRoomFailEvent (int roomId)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRoomTime (int roomId, float time)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendEnterLocationTypeEvent (string locationType)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendEnemyCreated (int numEnemies)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendEnemyKilled (int numEnemies)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendPatientCreated (string pid)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendPatientHelped (string pid)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendCollectionCharged (string cid)
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}

	public void SendRegistrationEvent ()
	{
		// The log line is written on every platform, before the editor check.
		Debug.Log("XCODE: SEND REGISTRATION EVENT");
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}

	public void ShowReviewAlert ()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	
	public void ShowAppoxee ()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
		}
	}
	#endregion
	#region MonoBehaviour
	void Awake()
	{
		if (!started)
		{
			started = true;
			DontDestroyOnLoad(this.gameObject);
			Debug.Log("XCODE : Awake : Verify Internet");
			// VerifyInternet runs only for the surviving first instance.
			VerifyInternet();
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}
	}
	#endregion
	#region Handlers

	public void OnDisableInterval (object obj)
	{
	}

	public void ResetRecievedProducts ()
	{
		Debug.Log("XCODE.ResetRecievedProducts()");
	}
	
	public void DeviceIsJailbreaked (object obj)
	{
		double error_number;
		// Only a report that parses as a number starts the message. Any other text is ignored.
		if (double.TryParse(obj.ToString(), out error_number))
		{
			StartCoroutine(_CorShowChiterMessage(error_number));
		}
	}
	
	private IEnumerator _CorShowChiterMessage (double error_number)
	{
		// The coroutine waits 2 seconds first, then polls once a second until it can show the
		// message. It shows the message at most once per call.
		yield return new WaitForSeconds(2);
		while (true)
		{
			// The message is shown only inside a room or hallway location, and only after a
			// location manager exists.
			if (Res.GetLocationManager() != null && (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) == LocationType.room || Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) == LocationType.hallway))
			{
				// The coroutine also waits until no game window is open and no LoadLevelPanel is
				// present, so the box does not cover those.
				if (Game.GetWindowState() != null && !Game.GetWindowState().ExistWindows() && !LoadLevelPanel.GetSingleton())
				{
					var data = new MessageBoxPanel.Data
					{
						Message = error_number.ToString(),
						PositiveButtonTitle = Localization.GetText("btn_close"),
						PositiveButtonAction = null
					};
					// The box shows the parsed number as text with a single close button that has
					// no action.
					MessageBoxPanel.Create(data);
					break;
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Returns the stored interval and then resets it. A second call in a row returns 0.
	/// </summary>
	public float GetIntervalAndClear ()
	{
		float buf = healthInteraval;
		healthInteraval = 0f;
		return buf;
	}

	public void UpdateGame (object msg)
	{
		Application.OpenURL(Settings.UpdateGameLink);
	}

	public void SetHealthInterval (int hi)
	{
		// Writes the value to SaveManager under HEALTH_INTERVAL, not to the healthInteraval field
		// that GetIntervalAndClear reads.
		SaveManager.SetInt("HEALTH_INTERVAL", hi);
	}

	public int GetUserSession ()
	{
		// When no USER_SESSION value is stored, 1 is returned as the default.
		return SaveManager.GetInt("USER_SESSION", 1);
	}
	
	/// <summary>
	/// The three review callbacks ignore their argument and forward to the matching ReviewManager
	/// method.
	/// </summary>
	public void OnReviewCancel (object obj)
	{
		print("XCODE: OnReviewCancel");
		ReviewManager.GetSingleton().OnReviewCancel();
	}
	
	public void OnReviewRemind (object obj)
	{
		print("XCODE: OnReviewRemind");
		ReviewManager.GetSingleton().OnReviewRemind();
	}

	public void OnReviewRate (object obj)
	{
		print("XCODE: OnReviewRate");
		ReviewManager.GetSingleton().OnReviewRate();
	}

	public void VerifyInternet ()
	{

	}

	IEnumerator CheckNetInEditor(string url)
	{			
		// The coroutine yields on the request, so the result field is updated only after the
		// request completes or fails.
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null)
		{
			editorInternetReachable = 1;
		}
		else
		{
			editorInternetReachable = -1;
		}
	}

	public void InternetReachable (object result)
	{

	}
	
	/// <summary>
	/// Whether the device can reach the network, as the player reports it.
	/// </summary>
	public bool IsInternetReachable ()
	{
		// Depends only on Application.internetReachability, not on the two reachability fields.
		// That API reports whether a network is available, not whether any particular host
		// responds.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void VideoCompleted (object obj)
	{

	}



	#endregion

	#region GUI
	private void OnGUI ()
	{
	}
	#endregion
}
