/*
 * A store weapon, built on DifferentData, with its effect and a probability value that is kept and
 * returned exactly as given.
 */
namespace Veltafen.DataResources
{
	public class WeaponData : DifferentData
	{
		private WeaponEffect effect;
		private float prob;

		public WeaponData(string id, string name, string description, WeaponEffect effect, int silver, int gold, string iconPath, string invitation, string texture, float prob)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
			this.effect = effect;
			this.prob = prob;
		}

		public WeaponEffect GetEffect()
		{
			return effect;
		}

		public float GetProb()
		{
			return prob;
		}

		/// <summary>
		/// The store sees this entry as a weapon.
		/// </summary>
		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.weapon;
		}
	}
}
