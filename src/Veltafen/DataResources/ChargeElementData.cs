namespace Veltafen.DataResources
{
	/// <summary>
	/// An item that charges a collection; it drops after a search with its prob.
	/// </summary>
	public class ChargeElementData : DifferentData, ICollectionInfo
	{
		private string effect;
		private float prob;

		public ChargeElementData(string id, string name, string effect, string description, int silver, int gold, string iconPath, string texture, float prob)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
			this.effect = effect;
			this.prob = prob;
		}

		public string GetEffect()
		{
			return effect;
		}

		public float GetProb()
		{
			return prob;
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.charge_element;
		}

		public CollectionInfoType GetInfoType()
		{
			return CollectionInfoType.ChargeElement;
		}
	}
}
