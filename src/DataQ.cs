/*
 * Holds one quest's title, text and icon resource path, loading the icon texture on first request
 * and caching it for later calls.
 */
using UnityEngine;

public class DataQ
{
    private string title;
    private string text;
    private string iconPath;
    private Texture2D icon;

    public DataQ(string Title, string Text, string IconPath)
    {
        title = Title;
        text = Text;
        iconPath = IconPath;
    }

    public string GetDTitle()
    {
        return title;
    }

    public string GetDText()
    {
        return text;
    }

    public Texture2D GetTexture()
    {
        // A failed load leaves icon null, so later calls try loading it again.
        if (icon == null)
        {
            icon = (Texture2D)Resources.Load(iconPath, typeof(Texture2D));
        }
        return icon;
    }

}
