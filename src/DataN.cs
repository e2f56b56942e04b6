/*
 * Keeps a title and body text that are set once in the constructor and read back through getters.
 */
using UnityEngine;

public class DataN
{
    private string Title;
    private string Text;

    public DataN(string Title, string Text)
    {
        this.Title = Title;
        this.Text = Text;
    }
    public string GetDTitle()
    {
        return Title;
    }
    public string GetDText()
    {
        return Text;
    }
}
