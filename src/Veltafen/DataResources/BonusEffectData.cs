/*
 * Holds one bonus effect's id, integer value and tag as parsed from an effect node, and exposes
 * them to EffectsDataManager's generic lookup through IEffectData<BonusEffect>.
 */
namespace Veltafen.DataResources
{
    public class BonusEffectData : IEffectValue, IEffectData<BonusEffect>
    {
		BonusEffect bonusEffect;
		int val;
		int tag;

		public BonusEffectData (BonusEffect id, int val, int tag) {
			this.bonusEffect = id;
			this.val = val;
			this.tag = tag;
		}

		public BonusEffect GetId() { return this.bonusEffect; }
		public int GetValue() { return this.val; }
		public int GetTag() { return this.tag; }
	}
}
