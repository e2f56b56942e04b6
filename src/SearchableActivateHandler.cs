/*
 * Forwards an activation id to the registered action if there is one.
 */
using UnityEngine;
using System;

public class SearchableActivateHandler : BaseHandler<Action<string>> {
    
    public void OnActivate(string elementId) {
        if (action != null) action(elementId);
    }
}
