/*
 * Money pack sizes, numbered implicitly from zero in declaration order.
 */
namespace Veltafen.DataResources
{
	public enum MoneyPackType
	{
		tiny,
		small,
		medium,
		large,
		verylarge,
		giant,
		mini,
		test
	}
}
