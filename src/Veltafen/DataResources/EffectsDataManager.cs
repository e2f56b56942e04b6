/*
 * Groups the parsed food, tool and bonus effects into three managers of one generic kind, first
 * converting each typed list with ToType into a list of IEffectData. Each ObjectEffectsManager
 * finds an effect by comparing ids with CompareTo and returns the first match. Value and tag fall
 * back to 0 when the id is missing.
 */
using System;
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class EffectsDataManager
	{
		ObjectEffectsManager<FoodEffect> foodEffectManager;
		ObjectEffectsManager<ToolEffect> toolEffectManager;
		ObjectEffectsManager<BonusEffect> bonusEffectManager;

		public EffectsDataManager(List<FoodEffectData> foodEffects, 
		                          List<ToolEffectData> toolEffects, 
		                          List<BonusEffectData> bonusEffects )
		{
			foodEffectManager = new ObjectEffectsManager<FoodEffect>( (foodEffects).ToType<FoodEffectData, IEffectData<FoodEffect>>() );
			toolEffectManager = new ObjectEffectsManager<ToolEffect>( (toolEffects).ToType<ToolEffectData, IEffectData<ToolEffect>>() );
			bonusEffectManager= new ObjectEffectsManager<BonusEffect>( (bonusEffects).ToType<BonusEffectData, IEffectData<BonusEffect>>() );
		}

		public ObjectEffectsManager<FoodEffect> GetFoodEffectManager() { return this.foodEffectManager; }
		public ObjectEffectsManager<ToolEffect> GetToolEffectManager() { return this.toolEffectManager; }
		public ObjectEffectsManager<BonusEffect> GetBonusEffectManager() { return this.bonusEffectManager; }

		/// <summary>
		/// T is the effect id type; the IComparable constraint lets GetEffect test equality through
		/// CompareTo without knowing T.
		/// </summary>
		public class ObjectEffectsManager<T> where T : IComparable {
			List<IEffectData<T>> effects;

			public ObjectEffectsManager( List<IEffectData<T>> effects ) {
				this.effects = effects;
			}

			public IEffectData<T> GetEffect(T id) {
				foreach( IEffectData<T> effect in effects ) {
					T effId = (T)effect.GetId();
					// CompareTo returning 0 means equal. The first equal effect is returned, so
					// later duplicates are never reached, and an unknown id gives null.
					if(effId.CompareTo(id) == 0) return effect;
				}
				return null;
			}

			public int GetValue(T id) {
				IEffectData<T> effData = this.GetEffect(id);
				// A missing effect reads as 0, which a caller cannot tell apart from an effect
				// stored with value 0; GetTag behaves the same way.
				if(effData != null ) return effData.GetValue();
				else return 0;
			}

			public int GetTag(T id) {
				IEffectData<T> effData = this.GetEffect(id);
				if(effData != null ) return effData.GetTag();
				else return 0;
			}

			/// <summary>
			/// Returns the manager's own list, not a copy.
			/// </summary>
			public List<IEffectData<T>> GetEffects () { return this.effects; }
		}
	}
}
