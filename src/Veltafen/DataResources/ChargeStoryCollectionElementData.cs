namespace Veltafen.DataResources
{
	/// <summary>
	/// The item that charges a story set in the Famehall.
	/// </summary>
	public class ChargeStoryCollectionElementData : DifferentData, ICollectionInfo
	{
		public ChargeStoryCollectionElementData(string id, string name, string description, int silver, int gold, string iconPath, string texture)
			: base(id, name, description, silver, gold, iconPath, texture)
		{
		}

		public override StoreDataType GetStoreDataType()
		{
			return StoreDataType.charge_story_collection_element;
		}

		public CollectionInfoType GetInfoType()
		{
			return CollectionInfoType.ChargeStoryCollectionElement;
		}
	}
}
