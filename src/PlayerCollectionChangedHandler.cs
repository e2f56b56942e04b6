/*
 * Forwards a collection id and its new count to the registered callback, if one is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("Game/Collection/Collection Count Changed Handler")]
public class PlayerCollectionChangedHandler : BaseHandler<Action<string, int>>
{
	public void OnCollectionCountChangedHandler(string id, int count)
    {
		if (action != null)
        {
			action(id, count);
        }
    }
}
