/*
 * Loads a help page by storing its number and pointing the title and body LocalizableText
 * components at new string ids.
 */
using UnityEngine;


public class HelpContainer1 : MonoBehaviour
{
    public int pageNumber;
    public SpriteText titleText;
    public SpriteText helpText;
    
    public void Load(string titleId, string textId, int Page)
    {
        pageNumber = Page;
        titleText.GetComponent<LocalizableText>().stringId = titleId;
        helpText.GetComponent<LocalizableText>().stringId = textId;
    }
}
