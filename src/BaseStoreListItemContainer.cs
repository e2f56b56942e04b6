/*
 * Abstract base for a MonoBehaviour list view of W items that tracks a page number and leaves Init
 * and ResetView to subclasses.
 */
using System.Collections.Generic;

public abstract class BaseStoreListItemContainer<W> : UnityEngine.MonoBehaviour, IGameObject, IDataView<List<W>>
{
    /// <summary>
    /// Starts at zero; SetPage stores any value with no range check.
    /// </summary>
    private int page = 0;

    #region Pages_Methods
    public int GetPage()
    {
	return page;
    }
    
    public void SetPage(int pg)
    {
	page = pg;
    }
    #endregion

    public UnityEngine.GameObject GetGameObject()
    {
	return this.gameObject;
    }

    public abstract void Init(List<W> data);

    public abstract void ResetView();
}
