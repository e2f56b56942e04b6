/*
 * Sets the required panel tab's label to the localized string found for stringId.
 */
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanelTab))]
[AddComponentMenu("Localization/Tab")]
public class LocalizableTab : LocalizableElement 
{
  public override void Localize() 
  {    
    GetComponent<UIPanelTab>().Text = Localization.GetText(stringId);
  }
}
