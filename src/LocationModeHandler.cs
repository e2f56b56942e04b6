/*
 * Relays a location id and its new mode to the single registered callback, if any.
 */
using System;
using UnityEngine;

public class LocationModeHandler : BaseHandler<Action<int, int>>
{
	public void OnLocationModeChanged(int locationId, int locationMode)
    {
		if (action != null)
        {
			action.Invoke(locationId, locationMode);
        }
    }
}
