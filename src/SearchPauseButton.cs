/*
 * Opens the pause panel when pressed, unless one is already registered in the window state.
 */
using UnityEngine;

[AddComponentMenu("Search/Search Pause Button")]
[RequireComponent(typeof(UIButton))]
public class SearchPauseButton : MonoBehaviour {

	void Start () {
        GetComponent<UIButton>().SetValueChangedDelegate(OnPause);
	}

    void OnPause(IUIObject btn)
    {
        if (!Game.GetWindowState().ExistWindow(PausedPanel.PANEL_NAME))
            PausedPanel.Create();
    }
}
