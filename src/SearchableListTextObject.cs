/*
 * Animates a search-list text label in and out. Forward turns it from a pose flipped 180 degrees
 * about X to facing front while fading alpha from 0 to 1; Back runs the reverse. The rotation and
 * colour animators are attached on demand, and the target colours are read from the material
 * whenever the component is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class SearchableListTextObject : MonoBehaviour, IBistateable
{
    #region values
    const float ANIMATION_TIME=1f;

    Quaternion BACK_ROTATION;
    Quaternion FRONT_ROTATION;

    Color BACK_COLOR; // нулевая прозрачность
    Color FRONT_COLOR; // единичная прозрачность
    #endregion values

    void OnEnable()
    {
        BACK_ROTATION = Quaternion.Euler(180, 0, 0);
        FRONT_ROTATION = Quaternion.identity;

        // Both target colours keep the material's RGB and differ only in alpha, so the fade never
        // changes hue.
        var color = renderer.material.GetColor("_Color");

        BACK_COLOR = new Color(color.r, color.g, color.b, 0); // нулевая прозрачность
        FRONT_COLOR = new Color(color.r, color.g, color.b, 1); // единичная прозрачность
    }

    /// <summary>
    /// Adds each animator only if it is missing, so repeated Forward and Back calls reuse the same
    /// components.
    /// </summary>
    private void AddComponents()
    {
        if (!GetComponent<RotationAnimatable>())
            gameObject.AddComponent<RotationAnimatable>();
        if (!GetComponent<ColorAnimatable>())
            gameObject.AddComponent<ColorAnimatable>();
    }

    #region IBistateable
    public void Forward(System.Action completeAction=null)
    {
        AddComponents();

        // The start pose is set explicitly so the animation begins from the back state even if an
        // earlier animation was cut short.
        transform.localRotation = BACK_ROTATION;
        renderer.material.SetColor("_Color", BACK_COLOR);

        // Only the rotation gets the completion callback; both animations last the same 1 s, so
        // they end together.
        GetComponent<RotationAnimatable>().Animate(BACK_ROTATION, FRONT_ROTATION, ANIMATION_TIME, completeAction);
        GetComponent<ColorAnimatable>().Animate(BACK_COLOR, FRONT_COLOR, ANIMATION_TIME);
    }

    public void Back(System.Action completeAction=null)
    {
        AddComponents();

        transform.localRotation = FRONT_ROTATION;
        renderer.material.SetColor("_Color", FRONT_COLOR);

        GetComponent<RotationAnimatable>().Animate(FRONT_ROTATION, BACK_ROTATION, ANIMATION_TIME, completeAction);
        GetComponent<ColorAnimatable>().Animate(FRONT_COLOR, BACK_COLOR, ANIMATION_TIME);
    }
    #endregion
}
