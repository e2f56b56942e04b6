/*
 * Store tab listing bonus items. Enabling it marks the Bonuses tab as opened and, if the shop is
 * visible, notifies the manual manager. The first Update that finds the shop visible while
 * initialized is false loads the Bonuses list from the shop's init data.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Bonus Store Panel")]
public class BonusStorePanel : StorePanel<BonusStoreView,List<IStoreElementData>,IStoreElementData>
{
    public override void OnEnable()
    {
        base.OnEnable();
        Shop.GetSingleton().SetOpenedTab(OpenedTabType.Bonuses);

        if (Shop.GetSingleton().IsVisible())
        {
            Game.GetManualManager().store_bonus_panel_enabled();
        }
    }

    public void OnDisable()
    {
        Game.GetManualManager().store_bonus_panel_disabled();
    }

    void Update()
    {
        if (!initialized && Shop.GetSingleton().IsVisible())
        {
            // The flag is set before Init, so later frames do not load the list a second time.
            initialized = true;
            Init((List< IStoreElementData>)Shop.GetSingleton().GetInitData().Bonuses);
        }
    }
}
