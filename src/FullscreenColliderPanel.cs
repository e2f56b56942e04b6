using System;
using UnityEngine;

/// <summary>
/// A collider over the whole screen that takes every tap while the game waits (a screenshot being
/// taken); Hide removes it.
/// </summary>
public class FullscreenColliderPanel : MonoBehaviour
{
    public const string PANEL_NAME = "FULLSCREEN_COLLIDER_PANEL";

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        if (completeAction != null)
            completeAction();
    }

    public void Hide(Action<object> completeAction)
    {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);
        if (completeAction != null)
            completeAction(null);
        Destroy(gameObject);
    }
}
