/*
 * Sets a collection view's texture and greys it out with half transparency when the player does
 * not yet own that collection; Reset does nothing.
 */
using Veltafen.DataResources;
using UnityEngine;

/// <summary>
/// Вью коллекции, которой принадлежит добавленный элемент.
/// </summary>
[AddComponentMenu("Game/Panels/AddedCollectionElementCollectionPanel/Collection View")]
public class AddedCollectionElementCollectionPanelView : MonoBehaviour, IGameObject, IDataView<AddedCollectionElementCollectionPanelView.Data> 
{
    /// <summary>
    /// Вид.
    /// </summary>
    [SerializeField]
    private SpriteBase view;

    public void Init(Data data) 
    {
        view.SetTex(data.Collection.GetTexture());
        
        // An owned collection keeps whatever color the sprite already had, because nothing is
        // reset here.
        if (!Game.GetPlayerCollectionManager().HasCollection(data.Collection.GetId()))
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
        
    /// <summary>
    /// Holds the collection passed to Init.
    /// </summary>
    public class Data 
    {
        public CollectionData Collection { get; set; } 
    }
}
