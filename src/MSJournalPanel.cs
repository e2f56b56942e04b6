/*
 * Fills a scroll list with one item per journal entry and shows the selected entry in a detail
 * view. Setup runs once, on the first Update. Each item carries a ListItemTagData with its entry
 * and page 0, and the selection handler hands that object to the detail view. With entries, the
 * first item is selected and scrolled to; with none, the detail view is reset.
 */
using System.Collections;
using System.Collections.Generic;
using Veltafen.MS;
using UnityEngine;

/// <summary>
/// MS journal panel
/// </summary>
[AddComponentMenu ("MS/Journal Panel")]
public class MSJournalPanel : MonoBehaviour
{
	#region inner classes
	/// <summary>
	/// Stored in each list item's Data; OnSelectionChanged casts it back, so items must be created
	/// with this type.
	/// </summary>
	public class ListItemTagData
	{
        public MSJournalEntry Entry { get; set; }
        public int CurrentPage { get; set; }
	}
	#endregion
	#region private fields
	[SerializeField] private UIScrollList msList = null;
	[SerializeField] private GameObject msListItemPrefab = null;
	[SerializeField] private MSJournalDetailView detailView = null;
    
    private bool initialized = false;
    #endregion

    #region private methods
    
    /// <summary>
    /// Called only from Update behind the initialized flag, so items are built once per component
    /// lifetime.
    /// </summary>
    void Init ()
    {
        List<MSJournalEntry> entries = Game.GetMSJournalManager().GetEntries();
        for (int i = 0; i < entries.Count; i++)
    	{
        	ListItemTagData listItemTagData = new ListItemTagData()
        	{
				Entry = entries[i],
				CurrentPage = 0
        	};
        	IUIListObject obj = msList.CreateItem (msListItemPrefab);
        	obj.Data = listItemTagData;
        	obj.Text = entries[i].GetEntryData().GetName();
    	}
    	msList.SetValueChangedDelegate(OnSelectionChanged);
    	// Selection and scrolling only make sense with at least one item; the empty case is
    	// handled below by resetting the detail view.
    	if (msList.Count > 0)
    	{
    		msList.DidSelect(msList.GetItem(0));
    		msList.ScrollToItem(0, 1.0f);
    	}
    	if (entries.Count == 0)
    	{
    		detailView.ResetView();
    	}
    }
    
    /// <summary>
    /// Waits 0.2 s, then scrolls to the first item over 0.2 s if the list is not empty.
    /// </summary>
    IEnumerator CorScroll ()
    {
        yield return new WaitForSeconds(0.2f);
        if (msList.Count > 0)
        {
            msList.ScrollToItem(msList.GetItem(0), 0.2f);
        }
    }
    
    #endregion
    #region event handlers
    
    private void OnSelectionChanged (IUIObject obj)
    {
        // The change event can fire with nothing selected, so the cast runs only with a selection.
        if (msList.SelectedItem != null)
        {
            ListItemTagData tagData = (ListItemTagData)msList.SelectedItem.Data;
        	detailView.Init (tagData);
        }
    }
    #endregion
    #region engine methods
    
    void Update ()
    {
    	if (!initialized)
    	{
            initialized = true;
            Init ();
    	}
    }
    
    void OnDestroy()
    {
        Debug.Log ("OnDestroy MSJournalPanel");
        msList = null;
        msListItemPrefab = null;
        detailView = null;
    }
    #endregion
}
