/*
 * Sets local z to -2 for a selected tab and to -1 for an unselected one, so a tab's depth follows
 * its selection.
 */
using UnityEngine;


[AddComponentMenu("Game/Journal/Journal Tab")]
public class JournalTab : MonoBehaviour
{
    void OnEnable()
    {
        // Set on every enable, so the handler is in place whenever the tab is active.
        GetComponent<UIPanelTab>().SetValueChangedDelegate(OnValueChanged);
    }

    private void OnValueChanged( IUIObject btn )
    {
        if ( GetComponent<UIPanelTab>().Value )
        {
            transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, -2.0f );
        }
        else
        {
            transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, -1.0f );
        }
    }
}
