/*
 * Passes an added collection element's id and count to the registered callback when one exists.
 */
using System;
using UnityEngine;

[AddComponentMenu("Game/Collection/Collection Element Added Handler")]
public class PlayerCollectionElementAddedHandler : BaseHandler<Action<string, int>>
{
	public void OnPlayerCollectionElementAdded(string elementId, int count)
    {
		if (action != null)
        {
			action.Invoke(elementId, count);
        }
    }
}
