/*
 * Records one location where an element can appear, the lowest rank at which it appears there, and
 * a float probability, as read from a location XML node.
 */
namespace Veltafen.DataResources {
    public class CollectionElementLocationInfo{
        private int locationId;
        private LocationRank minRank;
        private float prob;

        public CollectionElementLocationInfo(int locId, LocationRank rank, float p) {
            this.locationId = locId;
            this.minRank = rank;
            this.prob = p;
        }

        public int GetLocationId() {
            return this.locationId;
        }

        public LocationRank GetMinRank () {
            return this.minRank;
        }

        public float GetProb() {
            return this.prob;
        }

			/// <summary>
			/// The float is formatted with the current culture, so the decimal separator here can
			/// differ between machines even though parsing used the invariant culture.
			/// </summary>
			public override string ToString ()
			{
				return string.Format ("=====================Location: {0} Rank: {1} Prob: {2}", this.locationId, this.minRank, this.prob);
			}
    }
}
