/*
 * Keeps a child hidden when an ancestor reactivates it recursively: while flagged, enabling the
 * object deactivates it again.
 */
using UnityEngine;

[AddComponentMenu("Utils/Disable self when enable")]
public class DisableSafeOnEnable : MonoBehaviour
{
	private bool needDisable;

	private void OnEnable()
	{
		if (this.needDisable)
		{
			base.gameObject.SetActiveRecursively(false);
		}
	}

	public void SetNeedDisable(bool state)
	{
		this.needDisable = state;
	}
}
