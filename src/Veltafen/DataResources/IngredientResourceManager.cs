/*
 * Holds ingredient data and finds either one ingredient by id or all ingredients whose drop rooms
 * include a location.
 */
using System.Collections.Generic;
using System.Linq;

namespace Veltafen.DataResources {
	public class IngredientResourceManager {
		private List<IngredientData> ingredients;

		public IngredientResourceManager (List<IngredientData> ingredients) {
			this.ingredients = ingredients;
		}
		
		public List<IngredientData> GetIngredients() {
			return ingredients;
		}
		
		public IngredientData GetIngredient(string id) {
			return ingredients.Where(ingr => ingr.GetId() == id)
							  .FirstOrDefault();
		}
		
		/// <summary>
		/// An ingredient is added once for each matching drop room, so drop rooms 2,5,2 with
		/// locationId 2 add it twice.
		/// </summary>
		public List<IngredientData> GetIngredientDatasForLocation(int locationId) {
			List<IngredientData> ingrs = new List<IngredientData>();
			foreach(IngredientData id in ingredients) {
				foreach(int lid in id.GetDropRooms()) {
					if(lid == locationId) {
						ingrs.Add(id);
					}
				}
			}
			return ingrs;
		}
		
	}
}
