/*
 * Identifiers for six food effects, numbered implicitly from zero.
 */
namespace Veltafen.DataResources
{
	public enum FoodEffect
	{
		F0001_effect,
		F0002_effect,
		F0003_effect,
		F0004_effect,
		F0005_effect,
		F0006_effect
	}
}
