using System.Collections.Generic;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The texts of the searchable objects of Data/search_objects by id; its adapter gives a search the
	/// text of each of its objects.
	/// </summary>
	public class SearchDataManager : ISearchableInitDataAdapter
	{
		private List<ISearchableInitData> initData;

		public SearchDataManager(List<ISearchableInitData> initData)
		{
			this.initData = initData;
		}

		public ISearchableInitData GetInitData(string id)
		{
			return initData.Find(d => d.GetId() == id);
		}

		public ISearchableInitDataAdapter GetAdapter()
		{
			return this;
		}

		public List<ISearchableInitData> GetInitDataList(ISearchable[] objects)
		{
			List<ISearchableInitData> list = new List<ISearchableInitData>();
			foreach (ISearchable searchable in objects)
			{
				list.Add(GetInitData(searchable.GetId()));
			}
			return list;
		}
	}
}
