/*
 * Returns the first bonus whose day equals the requested day. FirstOrDefault gives null when
 * nothing matches, and later entries for the same day are ignored.
 */
using System.Collections.Generic;
using System.Linq;

namespace Veltafen.DataResources {
	public class DailyBonusDataManager
	{
		private List<DailyBonusData> dailyBonuses;

		public DailyBonusDataManager(List<DailyBonusData> pDailyBonuses) {
			this.dailyBonuses = pDailyBonuses;
		}

		public DailyBonusData GetDailyBonusData(int day) {
			return dailyBonuses.Where (
				db => db.GetDay() == day
			).FirstOrDefault();
		}
	}
}
