using UnityEngine;

/// <summary>
/// The plank shown while a bank purchase waits for the store; while it is there no other window opens.
/// </summary>
public class BankWaitPlank : MonoBehaviour
{
    public const string PANEL_NAME = "BANK_WAIT_PLANK";

    void Awake()
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
    }

    void OnDestroy()
    {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);
    }
}
