/*
 * Food store tab. Enabling it marks the Foods tab as opened and has the MQ0008 controller create
 * its arrow on food; disabling it destroys that arrow. The food list is loaded from the shop's
 * init data on the first Update where the shop is visible and initialized is false.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Food Store Panel")]
public class FoodStorePanel : StorePanel<FoodStoreView, List<IStoreElementData>, IStoreElementData>
{
    public override void OnEnable()
    {
        base.OnEnable();
        Shop.GetSingleton().SetOpenedTab(OpenedTabType.Foods);
        Game.GetManualManager().GetMQ0008Controller().CreateArrowOnFood();
    }

    void OnDisable()
    {
        Game.GetManualManager().GetMQ0008Controller().DestroyArrowOnFood();
    }

    void Update()
    {
        if (!initialized && Shop.GetSingleton().IsVisible())
        {
            // Set before Init so that later frames skip loading.
            initialized = true;
            Init((List<IStoreElementData>)Shop.GetSingleton().GetInitData().Foods);
        }
    }
}
