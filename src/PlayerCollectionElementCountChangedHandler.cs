/*
 * Relays a collection element's id and changed count to the registered callback, and does nothing
 * when none is registered.
 */
using System;
using UnityEngine;

[AddComponentMenu("Game/Collection/Player Collection Element Count Changed Handler")]
public class PlayerCollectionElementCountChangedHandler : BaseHandler<Action<string, int>>
{
	public void OnPlayerCollectionElementChangedCount(string id, int count)
    {
		if (action != null)
        {
			action.Invoke(id, count);
        }
    }
}
