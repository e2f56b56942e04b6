/*
 * Store tab for the Different items. Enabling it marks that tab as opened. The first Update that
 * finds the shop visible while initialized is false loads the Different list from the shop's init
 * data.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Different Store Panel")]
public class DifferentStorePanel : StorePanel<DifferentStoreView,List<IStoreElementData>, IStoreElementData>
{
    public override void OnEnable()
    {
        base.OnEnable();
        Shop.GetSingleton().SetOpenedTab(OpenedTabType.Different);
    }
    
    void Update()
    {
        if (!initialized && Shop.GetSingleton().IsVisible())
        {
            // Set before Init so that the list is loaded only once.
            initialized = true;
            Init((List <IStoreElementData>)Shop.GetSingleton().GetInitData().Different);
        }
    }
}
