/*
 * Base component that runs the subclass's Localize at whichever lifecycle events its flags select;
 * with every flag off, nothing here calls it.
 */
using UnityEngine;
using DataResources = Veltafen.DataResources;  

/// <summary>
/// This class contains base localization logic.
/// </summary>
public abstract class LocalizableElement : MonoBehaviour
{
    public string stringId;
    public bool localizeOnEnable = false;
    public bool localizeOnAwake = false;
    public bool localizeOnStart = false;
    
    void OnEnable()
    {
        if (localizeOnEnable)
            Localize();
    }

    void Start()
    {
        if (localizeOnStart)
            Localize();
    }

    /// <summary>
    /// Awake runs before OnEnable and Start, so several flags set together localize more than once.
    /// </summary>
    void Awake()
    {
        if (localizeOnAwake)
            Localize();
    }

    public abstract void Localize();
}
