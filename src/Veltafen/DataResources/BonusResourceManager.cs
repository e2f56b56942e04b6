/*
 * Holds the loaded bonus list and finds a bonus by id, returning the first match, or null when
 * none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Veltafen.DataResources {
	public class BonusResourceManager {
		private List<BonusData> bonuses;
		
		public BonusResourceManager (List<BonusData> bonuses) {
			this.bonuses = bonuses;
		}
		
		public List<BonusData> GetBonuses() {
			return bonuses;
		}
		
		public BonusData GetBonus(string id) {
			return bonuses.Where(t => t.GetId() == id)
						  .FirstOrDefault();
		}
	}
}
