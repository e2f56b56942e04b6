/*
 * Hooks a button so that pressing it shows a localized message saying the second floor is not
 * opened.
 */
using Veltafen.DataResources;
using UnityEngine;

public class SecondFloorIsNotOpened : MonoBehaviour 
{
    public UIButton SFButton;

    void Start()
    {
        SFButton.SetValueChangedDelegate(new EZValueChangedDelegate(On2FloofButton));
    }

    void On2FloofButton(IUIObject btn)
    {
        // The message appears only when no window is open and input is not locked; otherwise the
        // press is ignored, and both box actions are null.
        if (!Game.GetWindowState().ExistWindows() && !Game.GetGameState().IsInputLocked())
        {
            var data = new MessageBoxPanel.Data
            {
                Message = Localization.GetText("second_floor_is_not_opened"),
                PositiveButtonTitle = Localization.GetText("apply_text"),
                PositiveButtonAction = null,
                CloseButtonAction = null
            };
            MessageBoxPanel.Create(data);
        }
    }
}
