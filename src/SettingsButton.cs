/*
 * Opens the game settings panel on click, but only when no other window is already open.
 */
using UnityEngine;

[AddComponentMenu("Search/Settings Button")]
public class SettingsButton : MonoBehaviour {

	void Start () {
        GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
	}

    void OnClick(IUIObject btn)
    {
        if (!Game.GetWindowState().ExistWindows())
        {
            GameSettingsPanel.Create();
        }
    }
}
