/*
 * Kinds of offer element: tool, food or bonus, numbered from zero.
 */
namespace Veltafen.DataResources
{
	public enum OfferElementType
	{
		tool,
		food,
		bonus
	}
}
