// Stand-in of the EZ GUI library (not EZ GUI): panels, their transitions, scroll lists and the manager.
// A transition completes in the frame after it starts and then calls its delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanelBase : MonoBehaviour, IHideable
{
    public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

    private TransitionCompleteDelegate tempDelegates;
    private int running;
    /// <summary>
    /// A panel's transitions are set up in its prefab: a Bring In shows it and a Dismiss slides it away (it stays
    /// active and hears the game's messages, out of sight), unless the prefab reverses them, as the HUD's does
    /// (its Bring In slides it away).
    /// </summary>
    [SerializeField] protected bool reversedTransitions;
    /// <summary>Out of sight: dismissed, or placed off the screen in its prefab until it is brought in.</summary>
    [SerializeField] protected bool hidden;
    private readonly Dictionary<UIPanelManager.SHOW_MODE, EZTransition> transitions = new Dictionary<UIPanelManager.SHOW_MODE, EZTransition>();

    public bool IsTransitioning { get { return running > 0; } }
    public bool Hidden { get { return hidden; } }

    public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { tempDelegates += del; }

    public EZTransition GetTransition(UIPanelManager.SHOW_MODE mode)
    {
        EZTransition t;
        if (!transitions.TryGetValue(mode, out t)) transitions[mode] = t = new EZTransition { name = mode.ToString() };
        return t;
    }

    public virtual void StartTransition(UIPanelManager.SHOW_MODE mode)
    {
        EZTransition t = GetTransition(mode);
        bool show = (mode == UIPanelManager.SHOW_MODE.BringInForward || mode == UIPanelManager.SHOW_MODE.BringInBack) != reversedTransitions;
        if (show) { gameObject.SetActive(true); hidden = false; }
        running++;
        if (gameObject.activeInHierarchy) StartCoroutine(Complete(t, show));
        else Finish(t, show);
    }

    public void StartTransition(string transName)
    {
        string key = (transName ?? "").Replace(" ", "");
        StartTransition((UIPanelManager.SHOW_MODE)Enum.Parse(typeof(UIPanelManager.SHOW_MODE), key, true));
    }

    public void BringIn() { StartTransition(UIPanelManager.SHOW_MODE.BringInForward); }
    public void Dismiss() { StartTransition(UIPanelManager.SHOW_MODE.DismissForward); }

    private IEnumerator Complete(EZTransition t, bool show)
    {
        yield return null;
        Finish(t, show);
    }

    private void Finish(EZTransition t, bool show)
    {
        running--;
        TransitionCompleteDelegate temp = tempDelegates;
        tempDelegates = null;
        if (temp != null) temp(this, t);
        if (!show && running == 0) hidden = true;
    }
}

public class UIPanel : UIPanelBase { }

public class UIPanelManager : MonoBehaviour
{
    public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

/// <summary>Keeps the focused control and the ray state, as EZ GUI's manager in the scene does.</summary>
public class UIManager : MonoBehaviour
{
    public enum RAY_ACTIVE_STATE { Inactive, Momentary, Constant }

    private static UIManager current;

    public static UIManager instance
    {
        get
        {
            if (!current) current = FindObjectOfType<UIManager>() ?? new GameObject("UIManager").AddComponent<UIManager>();
            return current;
        }
    }

    public IUIObject FocusObject { get; set; }
    public RAY_ACTIVE_STATE RayActive { get; set; }
}

/// <summary>A list item made of several controls; its text is its first text's.</summary>
public class UIListItemContainer : MonoBehaviour, IUIListObject
{
    [SerializeField] protected bool m_controlIsEnabled = true;
    internal UIScrollList list;
    public object Data { get; set; }
    public int Index { get; set; }
    public bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }

    public string Text
    {
        get { SpriteText t = GetComponentInChildren<SpriteText>(); return t == null ? "" : t.Text; }
        set { SpriteText t = GetComponentInChildren<SpriteText>(); if (t != null) t.Text = value; }
    }

    public void RemoveChild(GameObject obj) { if (obj != null && obj.transform.parent == transform) obj.transform.parent = null; }
}

/// <summary>A scrolling list: its items, the selected and the snapped one, and the scroll position.</summary>
public class UIScrollList : MonoBehaviour, IUIObject
{
    [SerializeField] protected bool m_controlIsEnabled = true;
    public bool touchScroll = true;
    private readonly List<IUIListObject> items = new List<IUIListObject>();
    private EZValueChangedDelegate changeDelegate;
    private EZInputDelegate inputDelegate;
    private ItemSnappedDelegate snappedDelegate;
    private float scrollPosition;

    public object Data { get; set; }
    public bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
    public int Count { get { return items.Count; } }
    public IUIListObject SelectedItem { get; private set; }
    public IUIListObject SnappedItem { get; private set; }
    public float ScrollPosition { get { return scrollPosition; } set { scrollPosition = Mathf.Clamp01(value); } }

    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }
    public void AddItemSnappedDelegate(ItemSnappedDelegate del) { snappedDelegate += del; }

    /// <summary>Instantiates the item's prefab at the end of the list and returns its list object.</summary>
    public IUIListObject CreateItem(GameObject prefab) { return CreateItem(prefab, items.Count); }

    /// <summary>Instantiates the item's prefab at the index in the list and returns its list object.</summary>
    public IUIListObject CreateItem(GameObject prefab, int index)
    {
        var go = (GameObject)Instantiate(prefab);
        go.transform.parent = transform;
        go.SetActive(true);
        IUIListObject item = go.GetComponent<IUIListObject>() ?? go.AddComponent<UIListItemContainer>();
        InsertItem(item, index);
        return item;
    }

    public void AddItem(IUIListObject item) { InsertItem(item, items.Count); }

    public void InsertItem(IUIListObject item, int index)
    {
        if (item is UIListItem li) li.list = this;
        if (item is UIListItemContainer c) c.list = this;
        items.Insert(Mathf.Clamp(index, 0, items.Count), item);
        for (int i = 0; i < items.Count; i++) items[i].Index = i;
    }

    public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

    public void RemoveItem(int index, bool destroy)
    {
        if (index < 0 || index >= items.Count) return;
        IUIListObject item = items[index];
        items.RemoveAt(index);
        for (int i = 0; i < items.Count; i++) items[i].Index = i;
        if (SelectedItem == item) SelectedItem = null;
        if (SnappedItem == item) SnappedItem = null;
        if (destroy) Destroy(item.gameObject);
    }

    public void RemoveItem(IUIListObject item, bool destroy) { RemoveItem(items.IndexOf(item), destroy); }

    public void ClearList(bool destroy)
    {
        while (items.Count > 0) RemoveItem(items.Count - 1, destroy);
        scrollPosition = 0f;
    }

    public void ScrollListTo(float pos) { ScrollPosition = pos; }

    public void ScrollToItem(int index, float scrollTime) { ScrollToItem(GetItem(index), scrollTime); }

    /// <summary>Scrolls so the item is in view: it becomes the snapped item and the snap delegates hear of it.</summary>
    public void ScrollToItem(IUIListObject item, float scrollTime)
    {
        if (item == null) return;
        scrollPosition = items.Count > 1 ? (float)items.IndexOf(item) / (items.Count - 1) : 0f;
        SnappedItem = item;
        if (snappedDelegate != null) snappedDelegate(item);
    }

    public void SetSelectedItem(int index) { SelectedItem = GetItem(index); }

    public void DidSelect(IUIListObject item)
    {
        SelectedItem = item;
        if (changeDelegate != null) changeDelegate(this);
    }
}
