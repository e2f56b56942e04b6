using Veltafen.DataResources;
using UnityEngine;

/// <summary>
/// Компонент, позволяющий отследить состояние списка поиска:
///  - текст объекта поиска
///  - найден ли список полностью
/// </summary>
[RequireComponent(typeof(SearchableActivateHandler))]
[RequireComponent(typeof(SearchableTakeHandler))]
public class SearchableList : Singleton<SearchableList>
{
    public SearchableTextSlot[] slots;  // Список слотов с текстом и их расположением
    private SearchableSlotsManager slotManager;

    [SerializeField]
    private SpriteText foundedNumberText;

    #region events
    /// <summary>
    /// Must run before any take or activate event, because OnTake and OnActivate use the slot
    /// manager created here.
    /// </summary>
    public void Init()
    {
        slotManager = new SearchableSlotsManager(slots);

        GetComponent<SearchableTakeHandler>().RegisterAction(OnTake);
        GetComponent<SearchableActivateHandler>().RegisterAction(OnActivate);

        // The counter shows found over total, for example "3/10".
        foundedNumberText.Text = GetFoundedNumberText(Singleton<SearchManager>.GetSingleton(false).GetProcessor().NumberFounded(), Singleton<SearchManager>.GetSingleton(false).GetProcessor().NumberTotal());
    }

    private string GetFoundedNumberText(int nFounded, int nTotal)
    {
        return nFounded.ToString() + "/" + nTotal.ToString();
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Событие, когда объект уже был взят
    /// </summary>
    /// <param name="elementId"></param>
    private void OnTake(string elementId)
    {
        // The slot is emptied first, then the counter is reread from the search processor.
        slotManager.DeleteText(elementId);

        foundedNumberText.Text = GetFoundedNumberText(Singleton<SearchManager>.GetSingleton(false).GetProcessor().NumberFounded(), Singleton<SearchManager>.GetSingleton(false).GetProcessor().NumberTotal());
    
    }

    /// <summary>
    /// Событие, когда объект активирован
    /// </summary>
    /// <param name="elementId"></param>
    private void OnActivate(string elementId)
    {
        slotManager.CreateText(elementId);
    }
    #endregion

    /// <summary>
    /// Возващает мировую позицию для данного элемента
    /// </summary>
    public Vector3 GetGlobalSlotPosition(string elementId)
    {
        var slot=slotManager.FindSlot(elementId);
        if(slot != null)
            return transform.TransformPoint(slot.localPosition);
        return Vector3.zero;
    }

    /// <summary>
    /// Draws a green sphere of radius 6 at every slot in the editor, in world space.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        foreach(var slot in slots)
        {
            Gizmos.DrawSphere(transform.TransformPoint(slot.localPosition), 6f);
        }
    }

    private void OnDestroy()
    {
        PrefabsHolder.UnloadCenteredSpriteTextSz60Prefab();
    }
}
