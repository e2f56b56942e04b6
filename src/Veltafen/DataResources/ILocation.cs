/*
 * Location contract: its own id and the ids of its linked locations.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public interface ILocation
	{
		int GetId();
		List<int> GetLinkedLocations();
	}
}
