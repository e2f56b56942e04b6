namespace Veltafen.DataResources
{
	/// <summary>
	/// One ingredient of an alchemy formula and how many of it the formula takes.
	/// </summary>
	public class BonusFormulaEntry
	{
		private string ingredientId;
		private int count;

		public BonusFormulaEntry(string ingredientId, int count)
		{
			this.ingredientId = ingredientId;
			this.count = count;
		}

		public string GetIngredientId()
		{
			return ingredientId;
		}

		public int GetIngredientCount()
		{
			return count;
		}
	}
}
