/*
 * Holds one diary entry's title, text and icon resource path, and loads the icon texture from
 * Resources the first time it is requested.
 */
using UnityEngine;

public class DataDiary
{

    private string title;
    private string text;
    private string iconPath;
    private Texture2D icon;


    public DataDiary(string Title, string Text, string IconPath)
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
        // The loaded texture is cached; if the load finds nothing, icon stays null and the next
        // call tries Resources.Load again.
        if (icon == null)
        {
            icon = (Texture2D)Resources.Load(iconPath, typeof(Texture2D));
        }
        return icon;

    }



}
