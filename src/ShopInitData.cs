/*
 * Carries the five lists of store items, one per shop tab, that the store panels split into pages.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

public class ShopInitData
{
    public List<IStoreElementData> Tools { get; set; }
    public List<IStoreElementData> Bonuses { get; set; }
    public List<IStoreElementData> Foods { get; set; }
    public List<IStoreElementData> Different { get; set; }
    public List<IStoreElementData> Ingredient { get; set; }
}
