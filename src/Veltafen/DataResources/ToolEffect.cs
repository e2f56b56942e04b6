/*
 * Identifiers for four tool effects, numbered implicitly from zero.
 */
namespace Veltafen.DataResources
{
	public enum ToolEffect
	{
		T001_effect,
		T002_effect,
		T003_effect,
		T004_effect
	}
}
