/*
 * Holds one tool effect's id, integer value and tag as parsed from an effect node, for
 * EffectsDataManager lookups through IEffectData<ToolEffect>.
 */
namespace Veltafen.DataResources
{
	public class ToolEffectData : IEffectValue, IEffectData<ToolEffect>  {
		ToolEffect toolEffect;
		int val;
		int tag;

		public ToolEffectData (ToolEffect id, int val, int tag) {
			this.toolEffect = id;
			this.val = val;
			this.tag = tag;
		}

		public ToolEffect GetId() { return this.toolEffect; }
		public int GetValue() { return this.val; }
		public int GetTag() { return this.tag; }
	}
}
