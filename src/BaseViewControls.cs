using UnityEngine;
using Veltafen.DataResources;
/// <summary>
/// This is abstract base class for all <e>IViewControls</e> implementations.
/// It provides data to be shown and parent of GUI element which uses class as viewControls.
/// Also contains method Reset, which is neccessary for proper pooling of GUI elements.
/// </summary>
public abstract class BaseViewControls<T> : IViewControls<T>
{
    protected T data;
    protected IGameObject parent;

    /// <summary>
    /// Override this method to sanitize custom parameters for your later usage.
    /// </summary>
    public abstract void Reset();

    /// <summary>
    /// Overrides that skip base.Init leave data and parent at their previous values.
    /// </summary>
    public virtual void Init(T data, IGameObject parent)
    {
        this.data = data;
        this.parent = parent;
    }
}
