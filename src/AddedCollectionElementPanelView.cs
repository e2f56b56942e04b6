/*
 * Sets one collection element view from its Data. A freshly received element pulses, an element
 * the player lacks is greyed and half transparent, and an owned element is left as it is.
 */
using Veltafen.DataResources;
using UnityEngine;

/// <summary>
/// Вью производного элемента коллекции.
/// </summary>
[AddComponentMenu("Game/Panels/AddedCollectionElementCollectionPanel/Collection Element View")]
public class AddedCollectionElementPanelView : MonoBehaviour, IGameObject, IDataView<AddedCollectionElementPanelView.Data> 
{
    /// <summary>
    /// Вид.
    /// </summary>
    [SerializeField]
    private SpriteBase view;

    public void Init(Data data) 
    {
        view.SetTex(data.Element.GetTexture());
        
        // The received flag is checked first, so the newly received element pulses even if
        // ownership is not yet recorded. The sprite starts at scale 0.7, and the added LoopPulse
        // gets 0.7 and 1.2 scales with 0.4 as its third argument.
        if (data.IsReceived)
        {
            view.transform.localScale = Vector3.one * 0.7f;
            view.gameObject.AddComponent<LoopPulse>().Animate(Vector3.one * 0.7f, Vector3.one * 1.2f, 0.4f);
        }
        else if (!Game.GetPlayerCollectionManager().HasCollectionElement(data.Element.GetId()))
        {
            view.SetColor(new Color(0.59f, 0.59f, 0.59f, 0.5f));
        }
    }
    
    /// <summary>
    /// Сбросить.
    /// </summary>
    public void ResetView()
    {        
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
    
    public class Data 
    {
        /// <summary>
        /// IsReceived marks the element the popup announces.
        /// </summary>
        public CollectionElementData Element { get; set; } 
        public bool IsReceived { get; set; }
    }
}
