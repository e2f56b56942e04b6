/*
 * Forwards a take notification carrying the element id to the registered action, if any.
 */
using UnityEngine;

public class SearchableTakeHandler : BaseHandler <System.Action<string>>
{
	public void OnTake(string elementId)
    {
        if (action != null)
            action(elementId);
	}
}
