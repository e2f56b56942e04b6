using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class BonusFormula
	{
		private List<BonusFormulaEntry> entries;

		public BonusFormula(List<BonusFormulaEntry> entries)
		{
			this.entries = entries;
		}

		public List<BonusFormulaEntry> GetEntries()
		{
			return entries;
		}

		/// <summary>
		/// How many of this ingredient the formula needs; 0 when it needs none.
		/// </summary>
		public int GetEntryCount(string ingredientId)
		{
			BonusFormulaEntry entry = entries.Find(e => e.GetIngredientId() == ingredientId);
			return entry == null ? 0 : entry.GetIngredientCount();
		}
	}
}
