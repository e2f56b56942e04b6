/*
 * Pause overlay. Create instantiates the prefab and runs Init and then Show. Init starts the
 * animated label, wires the close button and initializes the offer views. Show registers the panel
 * by name in the window state and adds a red backdrop. SearchTimer and SearchManager skip their
 * updates while any window exists, so the search is effectively halted. Hide undoes both after its
 * dismiss transition and then destroys the panel.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Search/Paused panel")]
[RequireComponent(typeof(UIPanel))]
public class PausedPanel : MonoBehaviour, IPanel, IHudPanel<object> {

    public const string PANEL_NAME = "PAUSED_PANEL";
	
    GameObject redPerspective;

    public PausedText pausedText;
    public UIButton closeButton;

    [SerializeField]
    OfferView[] offerViews;

    public void Init (object initData) {
        pausedText.Animate(Localization.GetText("static_paused"), ".....");
        closeButton.SetValueChangedDelegate(OnClose);

        foreach (var ov in offerViews) {
            ov.Init();
        }
    }

    public void Show(System.Action completeAction) {

		// SearchPauseButton checks this name so that it does not open a second panel.
		Game.GetWindowState().AddWindow(PANEL_NAME);

        // The backdrop sits one unit further along z than the panel.
        redPerspective = ObjectUtils.CreateGameObject(PrefabsHolder.GetRedPerspectivePrefab(), 0, 0,
                                                                                    transform.position.z + 1f);

        this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            if (completeAction != null) {
                completeAction();
            }
        });
        this.Panel().BringInForward();
		
		Debug.Log("APP LOVIN SHOW AD");
		
    }

    public void Hide(System.Action<object> completeAction) {
        Debug.Log("APP LOVIN LOAD AD");
		this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            // The window entry is removed only after the dismiss transition, so the search stays
            // halted until the panel has finished leaving.
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            if (redPerspective) {
                Destroy(redPerspective);
                redPerspective = null;
            }
            if (completeAction != null) {
                completeAction(null);
            }
            Destroy(gameObject);

        });
        this.Panel().DismissForward();
    }
	
    void OnClose(IUIObject btn) {
        Hide(null);
    }
    
    public static void Create() {
        GameObject pausedGo = (GameObject)Instantiate(PrefabsHolder.GetPausedPanelPrefab(), new Vector3(5000f, 5000f, -100), Quaternion.identity);
        pausedGo.GetComponent<PausedPanel>().Init(null);
        pausedGo.GetComponent<PausedPanel>().Show(null);
    }
}
