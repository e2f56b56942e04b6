/*
 * Wraps a UIPanel reminder icon that has a pulsing action button and a visibility flag, which
 * changes only when a show or hide transition completes.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class HealthToolsNotifierIconPanel : MonoBehaviour
{
    [SerializeField] private UIButton btnAction;

    private bool isVisible = false;

    public void Init(System.Action clickAction)
    {
        btnAction.SetValueChangedDelegate(delegate(IUIObject btn)
                {
                    if(clickAction != null)
                    {
                        clickAction();
                    }
                });

        // Pulses the button's scale between 0.8 and 1.2 of unit size, passing 2f as the third
        // argument; the button needs a LoopPulse component.
        btnAction.GetComponent<LoopPulse>().Animate(Vector3.one * 0.8f, Vector3.one * 1.2f, 2f);
    }

    public void Show()
    {
        // Requests are dropped while a transition is running, and isVisible keeps its old value
        // until the transition delegate fires.
        if(!isVisible && !this.Panel().IsTransitioning)
        {
            this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
                    {
                        isVisible = true;
                    });

            this.Panel().BringInForward();
        }
    }

    public void Hide()
    {
        if(isVisible && !this.Panel().IsTransitioning)
        {
            this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t)=>
                {
                    isVisible = false;
                });

            this.Panel().DismissForward();
        }
    }

    public bool IsVisible()
    {
        return isVisible;
    }
}
