/*
 * Identifiers for four weapon effects, numbered implicitly from zero.
 */
namespace Veltafen.DataResources
{
	public enum WeaponEffect
	{
		W001_effect,
		W002_effect,
		W003_effect,
		W004_effect
	}
}
