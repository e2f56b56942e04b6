/*
 * Shows a short-lived popup announcing that a collection element was received. Create spawns the
 * prefab off screen, then sets the z of its transition positions below that of every existing
 * popup of this kind. It then calls Init and Show. Init looks up the owning collection, fills one
 * view per element and highlights the received one. When the appear transition finishes, a
 * coroutine waits one second and calls Hide. Hide destroys the object after the dismiss
 * transition, and OnDestroy then releases the prefab through PrefabsHolder.
 */
using System.Collections;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Панель добавленного элемента коллекции.
/// </summary>
[AddComponentMenu("Game/Panels/AddedCollectionElementCollectionPanel/Panel")]
public class AddCollectionElementPanel : MonoBehaviour, IPanel, IHudPanel<string> 
{
    /// <summary>
    /// Вью производных элементов коллекции.
    /// </summary>
    public AddedCollectionElementPanelView[] elementViews;
    /// <summary>
    /// Вью коллекции.
    /// </summary>
    public AddedCollectionElementCollectionPanelView collectionView;
    /// <summary>
    /// Текст панели.
    /// </summary>
    public SpriteText panelText;

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name="elementId">Идентификатор элемента.</param>
    public void Init(string elementId) 
    {
        // The collection is resolved from the element id, so the id must belong to some
        // collection.
        CollectionData collection = Game.GetCollectionResourceManager().GetCollectionWhichOwnedElement(elementId);
        CollectionElementData[] elements = collection.GetCollectionElementDatas().ToArray();
        
        // The matching element is kept only for the name in the panel text; if no element matches,
        // target stays null.
        CollectionElementData target = null;
        for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i].GetId() == elementId)
            {
                target = elements[i];
                break;
            }
        }

        // Views and elements are paired by index, so the collection needs at least as many
        // elements as there are views. The view whose element id matches gets IsReceived = true,
        // and every other view gets false.
        for (int i = 0; i < elementViews.Length; i++) 
        {
            if (elements[i].GetId() == elementId)
            {
                AddedCollectionElementPanelView.Data data2 = new AddedCollectionElementPanelView.Data()
                    {
                        Element = elements[i],
                        IsReceived = true
                    };
                elementViews[i].Init(data2);
            }
            else
            {
                AddedCollectionElementPanelView.Data data3 = new AddedCollectionElementPanelView.Data()
                    {
                        Element = elements[i],
                        IsReceived = false
                    };
                elementViews[i].Init(data3);
            }
        }
        
        AddedCollectionElementCollectionPanelView.Data data = new AddedCollectionElementCollectionPanelView.Data() 
        {
            Collection = collection
        };
        collectionView.Init(data);
        
        // The text is the localized prefix, a space, then the received element's name.
        panelText.Text = Localization.GetText("added_collection_element_panel_text") + " " + target.GetName();
    }
    
    /// <summary>
    /// Показать панель.
    /// </summary>
    /// <param name="completeAction"></param>
    public void Show(System.Action completeAction)
    {
        // Runs when the bring-in transition ends: first the caller's action, then the one-second
        // auto-hide.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => 
        {
            if (completeAction != null) completeAction();
            StartCoroutine(CorHide());
        });
        // The sound plays only if a SoundManager singleton exists, checked through Unity's bool
        // conversion.
        if ((bool)Singleton<SoundManager>.GetSingleton())
        {
            Singleton<SoundManager>.GetSingleton().PlayWindowAppear();        
        }
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }
    
    /// <summary>
    /// Скрыть панель.
    /// </summary>
    /// <param name="completeAction"></param>
    public void Hide(System.Action<object> completeAction) 
    {
        // After the dismiss transition the callback receives null and the popup destroys itself.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => 
        {   
            if (completeAction != null) completeAction(null);        
            Destroy(gameObject); 
        });
        if ((bool)Singleton<SoundManager>.GetSingleton())
        {
            Singleton<SoundManager>.GetSingleton().PlayWindowDisappear();        
        }
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    private void OnDestroy()
    {
        elementViews = null;
        collectionView = null;
        panelText = null;
        
        // Each destroyed popup calls the holder's unload for this prefab.
        PrefabsHolder.UnloadAddedCollectionElementPanelPrefab();
    }
    private IEnumerator CorHide() 
    {
        // The delay the popup stays fully shown before hiding itself.
        yield return new WaitForSeconds(1.0f);
        Hide(null);
    }
    
    public static void Create(string elementId)
    {
        // Spawned far off screen at z -28; the transitions set the z it animates at.
        GameObject panelGameObj = (GameObject)Instantiate(
                    PrefabsHolder.GetAddedCollectionElementPanelPrefab(),
                    new Vector3(5000f, 5000f, 
                    -28f),
                    Quaternion.identity);
        
        // Starts at -29 and takes the lowest z among existing popups, then goes one lower. For
        // example, popups at -30 and -31 give -32, and no other popups give -30. The new popup
        // sits at -28, which is not below -29, so it never lowers minZ.
        float minZ = -29;
        AddCollectionElementPanel[] panels = SceneUtils.FindObjectsOfType<AddCollectionElementPanel>();
        for (int i = 0; i < panels.Length; i++) 
        {
            if (panels[i].transform.position.z < minZ) minZ = panels[i].transform.position.z;
        }
        minZ--;
        
        EZTransition t1 = panelGameObj.GetComponent<UIPanel>().GetTransition(UIPanelManager.SHOW_MODE.BringInForward);
        EZTransition t2 = panelGameObj.GetComponent<UIPanel>().GetTransition(UIPanelManager.SHOW_MODE.DismissForward);
        // Only the z of each transition's start and end vectors is replaced with minZ. The dismiss
        // transition is indexed with the bring-in count, so it must have at least as many anim
        // params.
        for (int i = 0; i < t1.animParams.Length; i++)
        {
            Vector3 start = t1.animParams[i].vec;
            t1.animParams[i].vec = new Vector3(start.x, start.y, minZ);
            Vector3 end = t1.animParams[i].vec2;
            t1.animParams[i].vec2 = new Vector3(end.x, end.y, minZ);
            
            Vector3 start2 = t2.animParams[i].vec;
            t2.animParams[i].vec = new Vector3(start2.x, start2.y, minZ);
            Vector3 end2 = t2.animParams[i].vec2;
            t2.animParams[i].vec2 = new Vector3(end2.x, end2.y, minZ);
        }
        
        // Init has to run before Show so the views are filled before the popup animates in.
        panelGameObj.GetComponent<AddCollectionElementPanel>().Init(elementId);
        panelGameObj.GetComponent<AddCollectionElementPanel>().Show(null);
    }
}
