/*
 * Announces a completed collection and offers to open the collections panel. Create instantiates
 * the prefab. Init fills in the name, a localized text containing the name, and the collection
 * image, then wires the buttons. Show and Hide handle window registration, the backdrop and the
 * transitions the same way the other dialogs do. The goto button hides this dialog and, once it is
 * gone, opens the collection panel turned to the page that holds this collection. OnDisable also
 * removes the panel name if it is still registered when the object is disabled.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Loc = Veltafen.DataResources.Localization;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Game/Panels/Dialogs/Full Collection Dialog")]
public class FullCollectionDialog : MonoBehaviour, IPanel, IHudPanel<CollectionData>
{
    public const string PANEL_NAME = "COLLECTIN_FULL_DIALOG";

    /// <summary>
    /// Set by Init and read again in OnGotoCollections to find this collection's page.
    /// </summary>
    private CollectionData data;

    [SerializeField] SpriteText collectionName;
    [SerializeField] SpriteText dialogText;
    [SerializeField] SpriteBase collectionTexture;

    [SerializeField] UIButton gotoCollectionsButton;
    [SerializeField] UIButton closeButton;
    [SerializeField] UIButton closeSmallButton;

    private DarkTextureManager dark = new DarkTextureManager();

    // Public methods

    public void Init(CollectionData initData)
    {
        data = initData;

        collectionName.Text = data.GetName();
        // The %collection% placeholder in the localized text is replaced with the collection name.
        string text = TextUtils.ReplaceVar(Loc.GetText("collection_full_text"), "%collection%", data.GetName());
        dialogText.Text = text;
        collectionTexture.SetTex(data.GetTexture());

        gotoCollectionsButton.SetValueChangedDelegate(OnGotoCollections);
        closeButton.SetValueChangedDelegate(OnClose);
        closeSmallButton.SetValueChangedDelegate(OnClose);
    }


    // Animation methods

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);

        // The backdrop sits at the panel's z plus 1; for the z of -110 used by Create it lands at
        // -109.
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1.0f));

        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });

        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }

        this.Panel().BringInForward();
    }

    public void Hide(Action<object> completeAction)
    {

        // Cleanup, the action (given null) and destruction wait for the dismiss transition to end.
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);

            dark.Destroy();

            if (completeAction != null)
            {
                completeAction(null);
            }
            Destroy(gameObject);
        });

        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
        }

        this.Panel().DismissForward();
    }

    // Callbacks

    private void OnGotoCollections(IUIObject btn)
    {
        // The collection panel is created only after this dialog's dismiss transition ends.
        Hide(te =>
        {
            GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetCollectionPanelPrefab(), 0.0f, 120.0f, -33f);
            go.GetComponent<CollectionPanel>().Init(Res.GetCollectionDataManager().GetCollections());

            // The page is chosen in the panel's Show completion, after its bring-in transition,
            // using a freshly fetched collection list.
            go.GetComponent<CollectionPanel>().Show(delegate
            {
                int pageNum = 0;
                var list = Res.GetCollectionDataManager().GetCollections();
  
                for(int i = 0; i < list.Count; ++i)
                {
                    if(data.GetId() == list[i].GetId())
                    {
                        // Index i maps to page i / 2, two collections per page; e.g. index 5 gives
                        // page 2. If the id is not found, pageNum stays 0.
                        pageNum = i / 2;
                        break;
                    }
                }
            
                go.GetComponent<CollectionPanel>().GoToPage(pageNum);
                
            });
        });
    }

    private void OnClose(IUIObject btn)
    {
        Hide(null);
    }

    // Factory methods

    public static void Create(CollectionData cd) 
    {
        GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetCollectionFullDialogPrefab(), 0.0f, 120.0f, -110f);
        go.GetComponent<FullCollectionDialog>().Init(cd);
        go.GetComponent<FullCollectionDialog>().Show(null);
    }

    // MonoBehaviour implementation

    private void OnDisable()
    {
        // Checked first so nothing is removed when Hide's delegate has already removed the name
        // before destroying the object.
        if (Game.GetWindowState().ExistWindow(PANEL_NAME))
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
        }
    }
}
