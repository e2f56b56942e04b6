using UnityEngine;

/// <summary>
/// Whether the device may show the game's notifications: health restored, and come back to the
/// game. The choices are saved under HEALTH_PUSHES and LEAVE_PUSHES (1 on, 0 off) for the
/// notification service to read.
/// </summary>
public class PushController : Singleton<PushController>
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetHealthPushesEnabled(bool enabled)
    {
        SaveManager.SetInt("HEALTH_PUSHES", enabled ? 1 : 0);
    }

    public void SetLeavePushesEnabled(bool enabled)
    {
        SaveManager.SetInt("LEAVE_PUSHES", enabled ? 1 : 0);
    }
}
