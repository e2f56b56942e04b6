/*
 * Shows one page holding up to two collection areas. Init keeps the page data so GetInitData can
 * return it later, then fills the first area from Collection1 and the second from Collection2,
 * clearing any area whose collection is null. Reset clears every area in the array.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Game/Collection/Collection Area Container")]
public class CollectionAreaContainer : MonoBehaviour, IGameObject, IDataView<CollectionAreaContainer.InitData>
{
	public class InitData
	{
		public CollectionData Collection1 { get; set; }
		public CollectionData Collection2 { get; set; }
		public int Page { get; set; }
	}
	
	private InitData initData;
	
	[System.Serializable]
	public class Controls
	{
		public CollectionArea[] areas;
		
		private InitData data;
		private IGameObject parent;
		
		public void Init(InitData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			// With fewer than two areas assigned, Init neither fills nor clears anything, so the
			// page keeps whatever it showed before.
			if(areas.Length >= 2) {
				if(data.Collection1 != null) {
					areas[0].Init(data.Collection1);
				} else {
					areas[0].ResetView();
				}
				if(data.Collection2 != null) {
					areas[1].Init(data.Collection2);
				} else {
					areas[1].ResetView();
				}
			}
		}
		
		public void Reset()
		{
			foreach(CollectionArea area in areas) {
				area.ResetView();
			}
		}
	}
	
	public Controls controls;
	
	public InitData GetInitData()
	{
		return initData;
	}
	
	public void Init(InitData data)
	{
		initData = data;
		controls.Init(data, this);
	}
	
	public void ResetView()
	{
		controls.Reset();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
