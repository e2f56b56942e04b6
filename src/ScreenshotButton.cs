/*
 * Screenshot button. It is hidden in standalone builds and disabled until the manual is completed.
 * Otherwise it takes a screenshot only when the internet is reachable, and shows a connection
 * error when it is not.
 */
using UnityEngine;

[AddComponentMenu("Search/Screenshot button")]
[RequireComponent(typeof(UIButton))]
public class ScreenshotButton : MonoBehaviour {

	void Start () {

        if (CrSettings.EnableStandaloneBuild)
        {
            gameObject.SetActive(false);
            return;
        }

        if (!Game.GetManualManager().IsManualCompleted()) {
            // The manual state is read only in Start, so completing the manual during the scene
            // does not enable the button.
            GetComponent<UIButton>().controlIsEnabled = false;
        } else {
            GetComponent<UIButton>().SetValueChangedDelegate(OnTakeScreenshot);
        }
	}

    void OnTakeScreenshot(IUIObject btn) {
        if (XCODE.GetSingleton().IsInternetReachable()) {
            ScreenShotController.GetSingleton().TakeScreenShot();
        } else {
            ObjectUtils.ShowInternetConnectionError();
        }
    }
}
