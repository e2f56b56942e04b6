namespace Veltafen.DataResources
{
	/// <summary>
	/// A room's record points: CMAX for a search done in TMIN seconds or less, CMIN for TMAX or more, and in
	/// proportion between.
	/// </summary>
	public class RoomRecordParams
	{
		public int CMAX;
		public int CMIN;
		public int TMIN;
		public int TMAX;
	}
}
