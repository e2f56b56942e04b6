using UnityEngine;
using DataResources = Veltafen.DataResources;  

/// <summary>
/// This class is just a simple enhancement of base LocalizableElement class.
/// It uses UIButton class 
/// </summary>
[AddComponentMenu("Localization/Button")]
[RequireComponent(typeof(UIButton))]
public class LocalizableButton : LocalizableElement
{
    public override void Localize()
    {
        // RequireComponent guarantees a UIButton on this object; GetComponent runs on every call.
        this.GetComponent<UIButton>().Text = DataResources.Localization.GetText(stringId);
    }
}
