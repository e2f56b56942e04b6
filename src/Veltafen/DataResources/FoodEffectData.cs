/*
 * Holds one food effect's id, integer value and tag as parsed from an effect node, for
 * EffectsDataManager lookups through IEffectData<FoodEffect>.
 */
namespace Veltafen.DataResources
{
	public class FoodEffectData : IEffectValue, IEffectData<FoodEffect> {
		FoodEffect foodEffect;
		int val;
		int tag;

		public FoodEffectData( FoodEffect id, int val, int tag ) {
			this.foodEffect = id;
			this.val = val;
			this.tag = tag;
		}

		public FoodEffect GetId() { return this.foodEffect; }
		public int GetValue() { return this.val; }
		public int GetTag() { return this.tag; }
	}
}
