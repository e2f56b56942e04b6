using UnityEngine;

/// <summary>
/// A panel with three positions. Hidden mode always uses the hidden position, and any other mode
/// uses the shown or not-shown position depending on isShown.
/// </summary>
public abstract class ShiftPanel<T> : Singleton<T> where T : MonoBehaviour 
{
	public abstract Vector3 GetShownPosition();
	public abstract Vector3 GetNotShownPosition();
	public abstract Vector3 GetHiddenPosition();

	private bool isShown;
	private ShiftPanelMode currentMode = ShiftPanelMode.Visible;

	private void SetShownPosition() {
		if (isShown) {
			transform.localPosition = GetShownPosition();
		}
		else {
			transform.localPosition = GetNotShownPosition();
		}
	}
	
	private void SetModePosition() {
		if (currentMode == ShiftPanelMode.Hidden) {
			transform.localPosition = GetHiddenPosition();
		}
		else {
			SetShownPosition();
		}
	}

	protected void SetMode(ShiftPanelMode mode) {
		this.currentMode = mode;
		SetModePosition();
	}
}
