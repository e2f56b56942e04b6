/*
 * Scrolls a text block inside a UIScrollList by advancing its scroll position a small step at
 * fixed intervals and wrapping back to the top at the end.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu("Game/Objects/Text Scroller")]
[RequireComponent(typeof(UIScrollList))]
public class TextScroller : MonoBehaviour
{
    [SerializeField]
    private UIListItemContainer container;
    [SerializeField]
    private float scrollDelta = 0.0003f;
    [SerializeField]
    private float deltaTime = 0.05f;
    private float currentScrollPosition = 0;
    private UIScrollList sList;
    /// <summary>
    /// Shows the text and scrolls it. Each call starts another coroutine, and these run alongside any
    /// already running.
    /// </summary>
    public void StartScroll(string text)
    {
        container.Text = text;
        currentScrollPosition = 0;
        sList = GetComponent<UIScrollList>();
        StartCoroutine(CorScroll());
    }

    public void EmptyText()
    {
        // Only clears the text; the scroll coroutine keeps running.
        container.Text = string.Empty;
    }

    private IEnumerator CorScroll()
    {
        while (true)
        {
            // Reads the list's own position each step; with the defaults, 0.0003 every 0.05 s, one
            // pass from 0 to 1 takes about 3334 steps, roughly 167 s.
            currentScrollPosition = sList.ScrollPosition;
            currentScrollPosition += scrollDelta;
            sList.ScrollListTo(currentScrollPosition);
            if (currentScrollPosition >= 1.0f)
            {
                currentScrollPosition = 0;
                sList.ScrollPosition = 0.0f;
            }
            yield return new WaitForSeconds(deltaTime);
        }
    }
}
