using System.Collections.Generic;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The locations of Data/locations by id. A scene's SceneManager carries its location's id.
	/// </summary>
	public class LocationManager
	{
		private List<Location> locations;

		public LocationManager(List<Location> locations)
		{
			this.locations = locations;
		}

		public List<Location> GetLocations()
		{
			return locations;
		}

		/// <summary>
		/// Null when no location has this id.
		/// </summary>
		public Location GetLocation(int id)
		{
			return locations.Find(l => l.GetId() == id);
		}

		public List<Location> GetLocationsOfType(LocationType type)
		{
			return locations.FindAll(l => l.GetLocationType() == type);
		}

		/// <summary>
		/// A scene that is no location (the loader) counts as the root.
		/// </summary>
		public LocationType GetLocationType(int id)
		{
			Location location = GetLocation(id);
			return location == null ? default(LocationType) : location.GetLocationType();
		}

		/// <summary>
		/// The scene of the location in the current game mode.
		/// </summary>
		public string GetScene(int id)
		{
			return GetLocation(id).GetScene();
		}
	}
}
