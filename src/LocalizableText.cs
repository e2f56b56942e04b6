/*
 * Replaces the required sprite text's content with the localized string for stringId.
 */
using UnityEngine;

using Veltafen.DataResources;

[RequireComponent(typeof(SpriteText))]
[AddComponentMenu("Localization/Text")]
public class LocalizableText : LocalizableElement 
{
  public override void Localize() 
  {    
    GetComponent<SpriteText>().Text = Localization.GetText(stringId);
  }
}
