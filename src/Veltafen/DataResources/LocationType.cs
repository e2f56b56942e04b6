/*
 * Location kinds, numbered implicitly from zero in declaration order.
 */
namespace Veltafen.DataResources
{
	public enum LocationType
	{
		root,
		hallway,
		search,
		loader,
		Start,
		home,
		hangar,
		cabinet,
		deliveryRoom,
		list,
		main_hallway,
		office,
		room
	}
}
