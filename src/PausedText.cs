/*
 * Animates a label by showing the static text and appending one character of the dynamic text
 * every 0.5 seconds, then starting over.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;

[AddComponentMenu("Search/Paused Text")]
[RequireComponent(typeof(SpriteText))]
public class PausedText : MonoBehaviour {
    SpriteText st;
    
    public void Animate(string staticText, string chars) {
        st = GetComponent<SpriteText>();
        StartCoroutine(CorAnimate(staticText, chars));
    }

    IEnumerator CorAnimate(string staticText, string dynamicText) {
        char[] chars = dynamicText.ToCharArray();
        int index = 0;

        string curText = staticText;
        while (true) {
            st.Text = curText;
            yield return new WaitForSeconds(0.5f);

            // With five dots the label shows zero to four dots. The fifth is appended and
            // immediately reset, so it never appears. The dynamic text needs at least one
            // character.
            curText += chars[index];
            if (index == chars.Length - 1) {
                curText = staticText;
                index = 0;
            } else {
                ++index;
            }
        }
    }

}
