/*
 * Groups the five item resource managers and resolves an item id to its store data through the
 * manager that matches an inventory item type.
 */
namespace Veltafen.DataResources {
	public class StoreResourceManager {
		private ToolResourceManager toolManager;
		private BonusResourceManager bonusManager;
		private FoodResourceManager foodManager;
		private DifferentResourceManager diffManager;
		private IngredientResourceManager ingredientManager;
		
		/// <summary>
		/// Stores the managers as given, without null checks; a null manager makes GetElement throw
		/// for its type.
		/// </summary>
		public StoreResourceManager (ToolResourceManager tm,
		                             BonusResourceManager bm,
		                             FoodResourceManager fm,
		                             DifferentResourceManager dm,
		                             IngredientResourceManager im) {
			
			this.toolManager = tm;
			this.bonusManager = bm;
			this.foodManager = fm;
			this.diffManager = dm;
			this.ingredientManager = im;
		}
		
		public ToolResourceManager GetToolManager() {
			return toolManager;
		}
		
		public BonusResourceManager GetBonusManager() {
			return bonusManager;
		}
		
		public FoodResourceManager GetFoodManager() {
			return foodManager;
		}
		
		public DifferentResourceManager GetDiffManager() {
			return diffManager;
		}
		
		public IngredientResourceManager GetIngredientManager() {
			return ingredientManager;
		}
		
		/// <summary>
		/// Each item type maps to one manager, and the type other maps to the different-data
		/// manager. Any other type value returns null. An unknown id also returns null from the
		/// chosen manager, and the tool manager logs an error as well.
		/// </summary>
		public IStoreElementData GetElement(string id, InventoryItemType type) {
			if(type == InventoryItemType.tool) {
				return GetToolManager().GetTool(id);
			}
			if(type == InventoryItemType.food) {
				return GetFoodManager().GetFood(id);
			}
			if(type == InventoryItemType.bonus) {
				return GetBonusManager().GetBonus(id);
			}
			if(type == InventoryItemType.other) {
				return GetDiffManager().GetData(id);
			}
			if(type == InventoryItemType.ingredient) {
				return GetIngredientManager().GetIngredient(id);
			}
			
			return null;
		}
	}
}
