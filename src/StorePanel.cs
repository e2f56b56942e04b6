/*
 * Builds a paged, scrollable store list from a flat list of items. Init clears the list, splits
 * the items into pages of four, creates one list item per page from the listItem prefab, and gives
 * each its slice and page index. A page indicator is built from the list's item count. Snapping
 * the list onto an item selects that item's page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StorePanel<T, U, W> : MonoBehaviour, IGameObject, IDataPanel<U> where T : IDataView<W>
{
    /// <summary>
    /// Items per page, matching the four view slots each page container fills.
    /// </summary>
    protected const int NUMBER_VIEWS = 4;

    public UIScrollList list;
    public GameObject listItem;
    private List<W> dataList;
    protected bool initialized;

	public Vector3 startPagePosition;
    private PagePointController pageController = new PagePointController();


	public int GetNumberPages()
	{
		// Pages round up: 9 items give 9 / 4 = 2 with remainder 1, so 3 pages; 8 give exactly 2; 0
		// give 0.
		if (dataList.Count % StorePanel<T, U, W>.NUMBER_VIEWS == 0)
		{
			return dataList.Count / StorePanel<T, U, W>.NUMBER_VIEWS;
		}

		return (dataList.Count / StorePanel<T, U, W>.NUMBER_VIEWS) + 1;
	}

	private void OnDrawGizmos() {
		// Editor-only marker: a red sphere of radius 6 at startPagePosition, converted from local
		// to world space.
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(startPagePosition), 6);
	} 
    
    public virtual void OnEnable()
    {

    }

    public void Init(U data)
    {
		ResetPanel();
		
        // The data is expected to be a List<W>. Page i takes items i*4 to i*4+3, so with 9 items
        // page 2 holds only the ninth.
        this.dataList = data as List<W>;
        List<W>[] dList = new List<W>[GetNumberPages()];
        for (int i = 0; i < GetNumberPages(); i++)
        {
			List<W> list = this.dataList.Skip(i * NUMBER_VIEWS).ToList();
            dList[i] = list.Take(NUMBER_VIEWS).ToList();
        }

        for (int i = 0; i < GetNumberPages(); i++)
        {
            IUIListObject item = list.CreateItem(listItem);
            BaseStoreListItemContainer<W> sc =
                (BaseStoreListItemContainer<W>)item.gameObject.GetComponent(typeof(BaseStoreListItemContainer<W>));

            sc.Init(dList[i]);
            sc.SetPage(i);
        }

        // With no items, one empty page is still created, so the list and the page indicator have
        // one page.
        if (GetNumberPages() == 0)
        {
            IUIListObject item = list.CreateItem(listItem);
            BaseStoreListItemContainer<W> lic =
                  (BaseStoreListItemContainer<W>)item.gameObject.GetComponent(typeof(BaseStoreListItemContainer<W>));
            lic.Init(new List<W>());
            lic.SetPage(0);
        }

        list.AddItemSnappedDelegate(OnSnapped);

        pageController.Init(this, startPagePosition, list.Count);

        if (list.Count > 0)
        {
            list.ScrollListTo(0);
        }

        // While quest MQ0002 is running, manual arrow 1 is removed once the list is built.
        if (Game.GetQuestManager().IsRunning("MQ0002"))
        {
            ManualArrow.DestroyArrow(1);
        }
    }   

	public void ResetPanel() {
		list.ClearList(true);
	}

    private void OnSnapped(IUIListObject obj)
    {
        Debug.Log("OnSnapped");
        int page = ((BaseStoreListItemContainer<W>)obj.gameObject.GetComponent(typeof(BaseStoreListItemContainer<W>))).GetPage();

        // Only page indices within the list's item count are passed to the indicator.
        if (page >= 0 && page < list.Count)
        {
            print("SELECT PAGE: " + page);
            pageController.SelectPage(page);
        }
    }

    private void OnDestroy()
    {
        listItem = null;
        list = null;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
