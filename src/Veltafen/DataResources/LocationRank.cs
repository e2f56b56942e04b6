/*
 * Location ranks are numbered explicitly from 1, so zero has no named rank.
 */
namespace Veltafen.DataResources
{
	public enum LocationRank : int
	{
		Beginner = 1,
		Advanced = 2,
		Detective = 3,
		Explorer = 4,
		Hunter = 5
	}
}
