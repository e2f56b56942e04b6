/*
 * Fills a scroll list with one NewsContainer per news item, once, when the panel is enabled with
 * the network feature on. Information.Show sends InformationWasShown to this panel when its show
 * transition ends.
 */
using UnityEngine;
using System.Collections.Generic;

// панель новостей
public class _News : Singleton<_News>, ITabPanel<List<Veltafen.Network.NewsData>>
{
	private bool initialized;
	
	public UIScrollList scrollList;
	
	public GameObject newsContainer;
	
	private void OnEnable() {
		if (!IsInitialized() && CrSettings.EnableNetworkFeature) {
			Init(NetworkManager.GetSingleton(false).GetNewsManager().GetNews());
		}
	}
	
	#region ITabPanel
	public void Init(List<Veltafen.Network.NewsData> data) {
		foreach (Veltafen.Network.NewsData d in data) {
			IUIListObject newsDisplay = scrollList.CreateItem(newsContainer);
			newsDisplay.gameObject.GetComponent<NewsContainer>().Init(d);
		}
		initialized = true;
	}

	public bool IsInitialized() {
		return initialized;
	}

	/// <summary>
	/// Clears the items but leaves initialized set, so OnEnable does not refill the list
	/// afterwards.
	/// </summary>
	public void ResetPanel() {
		scrollList.ClearList(true);
	}
	#endregion
	
	#region SendMessage 
	public void InformationWasShown() {
	}
	#endregion
	
	#region OnDestroy 
	void OnDestroy()
	{
		scrollList = null;
		newsContainer = null;
	}
	#endregion
}
