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

		public List<BonusFormulaEntry> GetEntries() { return entries; }
		public int GetEntryCount() { return entries.Count; }
	}
}
