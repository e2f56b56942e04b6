/*
 * Ingredient store tab. Enabling it marks the Ingredient tab as opened. The first Update that
 * finds the shop visible while initialized is false loads the Ingredient list from the shop's init
 * data.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

public class IngredientStorePanel : StorePanel<IngredientStoreView,List<IStoreElementData>, IStoreElementData>
{
    public override void OnEnable()
    {
        base.OnEnable();
        Shop.GetSingleton().SetOpenedTab(OpenedTabType.Ingredient);
    }
    
    void Update()
    {
        if (!initialized && Shop.GetSingleton().IsVisible())
        {
            initialized = true;
            Init((List <IStoreElementData>)Shop.GetSingleton().GetInitData().Ingredient);
        }
    }
}
