namespace Veltafen.DataResources
{
	public static class ResUtils
	{
		/// <summary>
		/// The collection, element, charge item or ingredient with this id, or null.
		/// </summary>
		public static ICollectionInfo GetCollectionInfo(string id)
		{
			return Res.GetCollectionDataManager().GetCollectionOrElement(id);
		}
	}
}
