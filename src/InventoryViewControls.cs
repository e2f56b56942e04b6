/*
 * Holds serializable references to the widgets of one inventory entry view. Subclasses bind data
 * through Init, and Reset blanks every widget that is assigned.
 */
using System;
using UnityEngine;

using Veltafen.DataResources;

[Serializable]
public class InventoryViewControls<T> 
{  
  public SpriteText nameText            = null;
  public SpriteText countText           = null;  
  public UIButton useButton             = null;
  public SpriteBase viewSprite          = null;
  public SpriteText descriptionText     = null;  
  
  /// <summary>
  /// Does nothing here; subclasses override it to fill the widgets.
  /// </summary>
  public virtual void Init (T data, IGameObject parent) {}
  
  public void DeactivateUseButton() {
    useButton.gameObject.SetActiveRecursively(false);
  }
     
  /// <summary>
  /// Each widget is tested first, so unassigned fields are skipped. The sprite gets a transparent
  /// texture with a full 0..1 UV rect.
  /// </summary>
  public virtual void Reset() {
    if (nameText) {
      nameText.Text = string.Empty;
    }
    
    if (countText) {
      countText.Text = string.Empty;
    }
    
    if (useButton) {
      useButton.controlIsEnabled = false;                  
      useButton.SetValueChangedDelegate(null);
    }
 
    if (viewSprite) {
      viewSprite.SetTexture(TexturesHolder.GetTransparentTexture());                      
      viewSprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
    }
    
    if (descriptionText) {
      descriptionText.Text = string.Empty;
    }
  }
}
