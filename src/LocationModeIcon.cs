/*
 * Shows or hides an icon from the player's mode for one configured location. It checks once on
 * start, then again each time the required sibling handler reports a change for that same
 * location.
 */
using UnityEngine;

[RequireComponent(typeof(LocationModeHandler))]
public class LocationModeIcon : MonoBehaviour
{
	[SerializeField]
	private int locationId;

	[SerializeField]
	private GameObject icon;

	private void Start()
    {
		UpdateModeIcon();
		GetComponent<LocationModeHandler>().RegisterAction(OnLocationModeChanged);
    }

	private void OnLocationModeChanged(int locId, int mode)
    {
		if (locId == locationId)
        {
			UpdateModeIcon();
		}
    }

	private void UpdateModeIcon()
    {
		int locationMode = Game.GetPlayerLocationsManager().GetLocationMode(locationId);

		// Mode 0 hides the icon; any other value shows it.
		if (locationMode == 0)
        {
			icon.gameObject.SetActiveRecursively(false);
		}
        else
        {
			icon.gameObject.SetActiveRecursively(true);
		}
    }
}
