/*
 * Currency kinds, in which gold is zero and silver is one.
 */
namespace Veltafen.DataResources
{
	public enum MoneyType
	{
		gold,
		silver
	}
}
