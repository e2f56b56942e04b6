/*
 * Each HUD button passes its serialized type to the HUD panel on enable to get its click handler.
 * Presses clear manual arrows and drags notify the button list.
 */
using UnityEngine;
using Veltafen.DataResources;

public class HudButton : MonoBehaviour {

    [SerializeField]
    private HUDPanel.HudButtonType buttonType;

    /// <summary>
    /// Registration is skipped when no HUD panel exists yet, but the input delegate is always set.
    /// </summary>
    private void OnEnable() {
        if (Singleton<HUDPanel>.GetSingleton(false)) {
            Singleton<HUDPanel>.GetSingleton(false).OnHudButtonEnabled(buttonType, gameObject.GetComponent<UIButton>());
        }
		GetComponent<UIButton>().SetInputDelegate(OnInput);
    }



    void OnInput(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            ManualArrow.DestoyAll();
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
            Singleton<HudButtonsList>.GetSingleton(false).OnHudButtonDrag();
        }

    }

    public HUDPanel.HudButtonType GetHudButtonType() {
        return buttonType;    
    }

}
