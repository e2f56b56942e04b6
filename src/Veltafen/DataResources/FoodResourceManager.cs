/*
 * Holds the loaded food list and looks up a food by id, returning the first match, or null if none
 * matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Veltafen.DataResources {
	public class FoodResourceManager {
		private List<FoodData> foods;
		public FoodResourceManager (List<FoodData> foods) {
			this.foods = foods;
		}
		
		public List<FoodData> GetFoods() {
			return foods;
		}
		
		public FoodData GetFood(string id) {
			return foods.Where(f => f.GetId() == id)
						.FirstOrDefault();
		}
	}
}
