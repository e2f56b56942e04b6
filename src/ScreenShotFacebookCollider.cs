/*
 * When a touch's main-camera raycast hits an object with this object's name, triggers
 * ScreenshotPanel's share action. Init must be called first to register the touch handler.
 */
using System;
using UnityEngine;

[RequireComponent(typeof (InputHandler))]
public class ScreenShotFacebookCollider : MonoBehaviour
{
    public void Init()
    {
        base.GetComponent<InputHandler>().RegisterAction(new Action<Vector2>(this.OnTouch));
    }

    private void OnTouch(Vector2 pos)
    {
        if (SceneUtils.MainCameraRaycastName(pos) == base.name)
        {
            Singleton<ScreenshotPanel>.GetSingleton(false).OnFacebookButton(null);
        }
    }
}
