using System;
using UnityEngine;

/// <summary>
/// Simple class that incapsulates all significant GUI for b3Veiw.
/// Can be substituted in StoreView for custom gui.
/// </summary>
[System.Serializable]
public class StoreViewControls <T>
{
    public SpriteText nameText;
    public SpriteText descriptionText;
    public SpriteText priceText;
    public UIButton buyButton;

    public SpriteBase viewSprite;
    public SpriteBase moneySprite;

    protected T data;
    protected IGameObject parent;

    /// <summary>
    /// Deactivating only hides the button; its value-changed handler stays attached until Reset.
    /// </summary>
    public virtual void Init(T data, IGameObject parent)
    {
    
    }
   
    
    /// <summary>
    /// Deactivates buy button
    /// </summary>
    public void DeactivateBuyButton()
    {
        Debug.Log("DeactivateBuyButton");
        buyButton.gameObject.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// Override this method to sanitize custom parameters for your later usage.
    /// </summary>
    public virtual void Reset()
    {
        Debug.Log("Reset" + this.GetType().ToString());
        
        if (nameText)
        {
            nameText.Text = string.Empty;
        }
        if (descriptionText)
        {
            descriptionText.Text = string.Empty;
        }
        if (priceText)
        {
            priceText.Text = string.Empty;
        }
        
        // buyButton is used without a null check, so it must be assigned. Dropping its handler
        // keeps a reused view from acting for the item it showed before.
        buyButton.SetValueChangedDelegate(null);
        buyButton.gameObject.SetActiveRecursively(false);
        if (viewSprite)
        {
            // The transparent texture and full 0..1 UVs leave an emptied sprite showing nothing of
            // the last item.
            viewSprite.SetTexture(TexturesHolder.GetTransparentTexture());
            viewSprite.SetUVs(new Rect(0f,0f,1f,1f));
        }
        if (moneySprite)
        {
            moneySprite.SetTexture(TexturesHolder.GetTransparentTexture());
            moneySprite.SetUVs(new Rect(0f,0f,1f,1f));
        }

        // Clearing data and parent leaves the pooled view holding no reference to its last item.
        data = default(T);
        parent = null;
    }
}
