/*
 * Shows a modal message box with a positive and a negative button. Create instantiates the prefab,
 * Init fills the text and wires the buttons, and Show registers the panel name with the window
 * state, adds a darkening backdrop and plays the bring-in transition. A button press calls Hide,
 * which plays the dismiss transition and, when it ends, unregisters the window, removes the
 * backdrop, runs the chosen action from Data and destroys the object. The closing flag lets only
 * the first press through, so at most one action runs per box.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Game/Dialogs/Action Message Box Panel")]
public class ActionMessageBoxPanel : MonoBehaviour, IPanel, IHudPanel<ActionMessageBoxPanel.Data>
{
    // Inner interface

    public class Data
    {
        public string DialogText { get; set; }
        public string PositiveButtonTitle { get; set; }
        public string NegativeButtonTitle { get; set; }
        public Action PositiveAction { get; set; }
        public Action NegativeAction { get; set; }
    }

    // Fields

    public const string PANEL_NAME = "ACTION_MESSAGE_BOX_PANEL";

    /// <summary>
    /// Set by Init and read when the hide transition ends; the callbacks dereference it, so Init
    /// must run before any button can be pressed.
    /// </summary>
    private Data iData;

    /// <summary>
    /// Set by the first button press and never cleared, since the object is destroyed once hiding
    /// finishes.
    /// </summary>
    private bool closing;

    [SerializeField] SpriteText panelText;
    [SerializeField] UIButton positiveButton;
    [SerializeField] UIButton negativeButton;
    [SerializeField] UIButton closeSmallButton;

    private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();

    // Public methods

    public void Init(Data data)
    {
        iData = data;

        panelText.Text = data.DialogText;
        positiveButton.Text = data.PositiveButtonTitle;
        negativeButton.Text = data.NegativeButtonTitle;
        positiveButton.SetValueChangedDelegate(OnPositiveButton);
        negativeButton.SetValueChangedDelegate(OnNegativeButton);
        // The small close button shares the negative path, so closing the box runs NegativeAction.
        closeSmallButton.SetValueChangedDelegate(OnNegativeButton);
  
    }

    // Callbacks

    private void OnPositiveButton(IUIObject btn)
    {
        if (closing)
        {
            return;
        }
        closing = true;
        // The action runs inside Hide's completion delegate, after the dismiss transition ends,
        // not at the moment of the press.
        Hide(t =>
        {
            if(iData.PositiveAction != null)
            {
                iData.PositiveAction();
            }
        });
    }

    private void OnNegativeButton(IUIObject btn)
    {
        if (closing)
        {
            return;
        }
        closing = true;
        Hide(t =>
        {
            if(iData.NegativeAction != null)
            {
                iData.NegativeAction();
            }
            
        });
    }

    // Animation methods

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);

        // The backdrop sits at the panel's z plus 1; for the z of -90 used by Create it lands at
        // -89.
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1.0f));

        // The delegate is added before the transition starts so it fires when this bring-in
        // finishes.
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });

        // A missing sound manager only skips the sound; the transition still plays.
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }

        this.Panel().BringInForward();
    }

    public void Hide(Action<object> completeAction) 
    {   
        // Cleanup and destruction wait for the transition to end, so the panel animates out before
        // the object goes away; the action is given null.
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

        if(Singleton<SoundManager>.GetSingleton(false))
        {
             Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
        }

        this.Panel().DismissForward();
    }

    // Factory methods

    public static void Create(Data data)
    {
        GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetActionMessageBoxPanelPrefab(), 0.0f, 120.0f, -90f);
        go.GetComponent<ActionMessageBoxPanel>().Init(data);
        go.GetComponent<ActionMessageBoxPanel>().Show(null);
    }

    // Unity methods

    public void OnDestroy()
    {
        // Runs after Hide destroys the object: drops the widget references and unloads the prefab.
        dark = null;
        panelText = null;
        positiveButton = null;
        negativeButton = null;
        closeSmallButton = null;

        PrefabsHolder.UnloadActionMessageBoxPanelPrefab();
    }
}
