/*
 * Singleton kept across scene loads: the static flag lets the first instance persist, and every
 * later one destroys its own GameObject in Awake.
 */
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    static bool initialized = false;

    void Awake()
    {
        if (!initialized)
        {
            initialized = true;
            Object.DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Object.Destroy(this.gameObject); 
            return;
        }
    }
 
	void Start ()
	{ 
    }

    public void MakeHealthNotification(int seconds)
    {
    }

	void OnApplicationPause(bool pauseStatus)
	{
	}
 
    private string notificationLanguage;
}
