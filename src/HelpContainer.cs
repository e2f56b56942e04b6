/*
 * Fills a page of help frames, pairing frame i with data entry i.
 */
using UnityEngine;

public class HelpContainer : MonoBehaviour
{
    public HelpFrameElement[] helpElements;

    public int pageNumber = 0;

    public void Load(DataL readedData, int Page)
    {
        pageNumber = Page;
        // readedData.data needs at least as many entries as helpElements.
        for (int i = 0; i < helpElements.Length; i++)
        {
            helpElements[i].Reset();
            helpElements[i].Init(readedData.data[i]);
        }
    }

    public void Reset()
    {
        foreach (HelpFrameElement el in helpElements)
        {
            el.Reset();
        }
    }
}
