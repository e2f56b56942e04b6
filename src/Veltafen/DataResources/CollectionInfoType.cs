/*
 * Kinds of collection info: whole collection, element, charge elements, or ingredient.
 */
namespace Veltafen.DataResources
{
	public enum CollectionInfoType
	{
		Collection,
		CollectionElement,
        ChargeElement,
        ChargeStoryCollectionElement,
        ingredient
	}
}
