/*
 * Generic paged inventory panel. Init takes a data list, splits it into pages of four, creates one
 * scroll-list item per page, and initialises that item's container component with its slice and
 * page index. It then registers a snap callback that tells the page-point controller which page is
 * in view. An empty list still gets a single empty page. Init clears the list first, so calling it
 * again rebuilds the pages.
 */
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;


public class InventoryPanel<T, U, W> : MonoBehaviour, IGameObject, IDataPanel<U> where T : IDataView<W>
{


    protected const int NUMBER_VIEWS = 4;
    public UIScrollList list;
    public GameObject listItem;
    public Vector3 startPointPosition;

    private List<W> dataList;
    protected bool initialized;
	
    protected PagePointController pageController = new PagePointController();

    public int GetNumberPages()
    {
	    // Rounds up: 9 items give 9/4 = 2 full pages plus 1, so 3 pages; 0 items give 0 pages.
	    if ( dataList.Count % NUMBER_VIEWS == 0 )
		    return dataList.Count/NUMBER_VIEWS;
	    else
		    return dataList.Count/NUMBER_VIEWS + 1;
    }

    public virtual void OnEnable()
	{
	}
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(startPointPosition), 6.0f);
	}

    public void Init(U data)
    {
	    ResetPanel();
	    // At runtime U must be a List<W>; otherwise the cast through object throws.
	    dataList = (List<W>) (object) data;

		List<W>[] lData = new List<W>[GetNumberPages()];

	    for (int i = 0; i < GetNumberPages(); i++)
	    {	
			// Page i holds items i*4 to i*4+3, so with 9 items the last page holds only item 8.
			lData[i] = dataList.Skip(i * NUMBER_VIEWS).ToList().Take(NUMBER_VIEWS).ToList();
	    }

	    for ( int i = 0; i < GetNumberPages(); i++ )
	    {
		    var item = list.CreateItem(listItem);
		    var comp = (BaseInventoryListItemContainer<W>) item.gameObject.GetComponent(typeof(BaseInventoryListItemContainer<W>));
		    comp.Init(lData[i]);
		    comp.SetPage(i);
	    }

        if (GetNumberPages() == 0)
        {
            var item = list.CreateItem(listItem);
            var comp = (BaseInventoryListItemContainer<W>)item.gameObject.GetComponent(typeof(BaseInventoryListItemContainer<W>));
            comp.Init(new List<W>());
            comp.SetPage(0);
        }

        list.AddItemSnappedDelegate( OnSnapped );
	    
	    pageController.Init(this, startPointPosition, list.Count);
    }


	private void OnSnapped(IUIListObject obj)
	{
		Debug.Log("OnSnapped");
		var page = ((BaseInventoryListItemContainer<W>)obj.gameObject.GetComponent(typeof(BaseInventoryListItemContainer<W>))).GetPage();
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

    public void ResetPanel()
    {
        list.ClearList( true );
    }

	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
