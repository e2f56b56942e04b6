namespace Veltafen.DataResources
{
	/// <summary>
	/// A bonus (buff) lasting time seconds once used; the formula, if any, is how alchemy makes it.
	/// </summary>
	public class BonusData : StoreElementData
	{
		private BonusEffect effect;
		private float time;
		private BonusFormula formula;

		public BonusData(string id, string name, BonusEffect effect, string description, float time, int silver, int gold, string iconPath, string texture, BonusFormula formula)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
			this.effect = effect;
			this.time = time;
			this.formula = formula;
		}

		public BonusEffect GetEffect()
		{
			return effect;
		}

		public float GetTime()
		{
			return time;
		}

		public BonusFormula GetFormula()
		{
			return formula;
		}

		public InventoryItemType GetInventoryItemType()
		{
			return InventoryItemType.bonus;
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.bonus;
		}
	}
}
