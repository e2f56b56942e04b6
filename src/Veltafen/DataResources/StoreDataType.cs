/*
 * Store item categories, numbered implicitly from zero in declaration order.
 */
namespace Veltafen.DataResources
{
	public enum StoreDataType
	{
		tool,
		bonus,
		food,
		weapon,
		different,
		charge_element,
		charge_story_collection_element,
        ingredient
	}
}
