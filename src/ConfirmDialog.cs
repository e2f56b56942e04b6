/*
 * Shows a confirmation dialog whose positive button is picked by DialogType. ShowDialog creates
 * the prefab only when no window named CONFIRM_DIALOG is registered; Init then hands InitData to
 * the nested Controls, and Show adds the darkening backdrop, registers the name and plays the
 * bring-in transition. Controls keeps one of the apply, buy or use buttons, deactivates the other
 * two and routes both close buttons to the negative path. Both paths pass through the closing flag
 * to the dialog's Hide, which runs the chosen action after the dismiss transition and destroys the
 * object; OnDestroy then drops the widget references and unloads the prefab.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Game/Panels/Confirm Dialog")]
public class ConfirmDialog : MonoBehaviour, IPanel, IGameObject, IHudPanel<ConfirmDialog.InitData>
{
    // Inner interface

    public enum DialogType
    {
        Apply,
        Buy,
        Use,
        Reload,
        Ask,
        SendGift,
        TakeGift,
        CompleteRoom
    }

    public class InitData
    {
        public string DialogTitle { get; set; }
        public string DialogText { get; set; }
        public Texture2D DialogImage { get; set; }
        public DialogType DialogType { get; set; }
        public Action<object> PositiveAction { get; set; }
        public Action<object> NegativeAction { get; set; }
    }

    [Serializable]
    public class Controls : IViewControls<InitData>
    {
        // Fields

        [SerializeField] public UIButton applyButton;
        [SerializeField] public UIButton useButton;
        [SerializeField] public UIButton buyButton;
        [SerializeField] public UIButton closeBigButton;
        [SerializeField] public UIButton closeSmallButton;
        [SerializeField] public SpriteBase view;
        [SerializeField] public SpriteText dialogTitle;
        [SerializeField] public SpriteText dialogText;

        private InitData data = null;
        private IGameObject parent = null;
        /// <summary>
        /// Guards both callbacks, so only the first press of any button hides the dialog; it is
        /// never reset because the object is destroyed after hiding.
        /// </summary>
        private bool closing = false;

        // Public methods

        public void Init(InitData data, IGameObject parent)
        {     
            this.data = data;
            this.parent = parent;

            // Each of the eight branches wires OnPositiveButton to one button and deactivates the
            // other two, so exactly one positive button stays active.
            if(data.DialogType == DialogType.Apply)
            {
                applyButton.SetValueChangedDelegate(OnPositiveButton);
                useButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }

            else if(data.DialogType == DialogType.Buy)
            {
                buyButton.SetValueChangedDelegate(OnPositiveButton);
                applyButton.gameObject.SetActiveRecursively(false);
                useButton.gameObject.SetActiveRecursively(false);
            }

            else if(data.DialogType == DialogType.Use)
            {
                useButton.SetValueChangedDelegate(OnPositiveButton);
                applyButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }

            else if(data.DialogType == DialogType.Reload)
            {
                // From Reload onward every type reuses useButton and only sets its title from the
                // localization table.
                useButton.EnableButton(OnPositiveButton, Veltafen.DataResources.Localization.GetText("Loc_ConfirmDialog_reloadButton"));

                applyButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }

            else if(data.DialogType == DialogType.Ask)
            {
                useButton.EnableButton(OnPositiveButton, Veltafen.DataResources.Localization.GetText("Loc_ConfirmDialog_askButton"));

                applyButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }  
            else if(data.DialogType == DialogType.SendGift)
            {
                useButton.EnableButton(OnPositiveButton, Veltafen.DataResources.Localization.GetText("Loc_ConfirmDialog_sendButton"));

                applyButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }   
            else if(data.DialogType == DialogType.TakeGift)
            {
                useButton.EnableButton(OnPositiveButton, Veltafen.DataResources.Localization.GetText("Loc_ConfirmDialog_takeButton"));

                applyButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }
            else if(data.DialogType == DialogType.CompleteRoom)
            {
                useButton.EnableButton(OnPositiveButton, Veltafen.DataResources.Localization.GetText("confirm_dialog_clover_use_confirm_button"));
            

                applyButton.gameObject.SetActiveRecursively(false);
                buyButton.gameObject.SetActiveRecursively(false);
            }  

            // Both close buttons lead to NegativeAction, so dismissing the dialog counts as
            // declining.
            closeBigButton.SetValueChangedDelegate(OnNegativeButton);
            closeSmallButton.SetValueChangedDelegate(OnNegativeButton);

            // A null image falls back to the transparent texture, so the view shows nothing.
            if(data.DialogImage != null)
            {
                view.SetTex(data.DialogImage);
            }
            else
            {
                view.SetTex(TexturesHolder.GetTransparentTexture());
            }

            this.dialogTitle.Text = data.DialogTitle;
            this.dialogText.Text = data.DialogText;
            
        }

        public void Reset() {}

        // Callbacks

        private void OnPositiveButton(IUIObject btn)
        {
            // A second press while the dialog hides runs no action.
            if (closing)
                return;
            closing = true;
            ((IHudPanel<InitData>)parent).Hide(data.PositiveAction);
        }

        private void OnNegativeButton(IUIObject btn)
        {
            if (closing)
                return;
            closing = true;
            ((IHudPanel<InitData>)parent).Hide(data.NegativeAction);
        }
    }

    // Fields

    public const string PANEL_NAME = "CONFIRM_DIALOG";
    public Controls controls;
    private InitData initData = null;

    private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();

    // Public methods

    public void Init(InitData initData)
    {
        this.initData = initData;

        controls.Init(initData, this);

        // Every Init also calls destroy_attention_potion_inventory_bonus_arrow on the manual
        // manager, whatever the DialogType.
        Game.GetManualManager().destroy_attention_potion_inventory_bonus_arrow();
    }

    // IPanel implementation

    public void Show(Action completeAction)
    {
        // The backdrop goes one unit along +z from LAYER_11.
        dark.Create(StandardPositions.LAYER_11 + Vector3.forward);

        Game.GetWindowState().AddWindow(PANEL_NAME);
        // The delegate is added before the transition starts so it fires when the bring-in
        // finishes.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });

        if(Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }

        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        // Unregistering, backdrop removal, the action (given null) and destruction all wait for
        // the dismiss transition to end; until then ShowDialog keeps refusing new dialogs.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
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

        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    /// <summary>
    /// Runs once Hide destroys the object; it clears every widget reference and Controls itself,
    /// then unloads the prefab, so the next ShowDialog gets the prefab from PrefabsHolder again.
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("OnDestroy ConfirmDialog");
        
        controls.applyButton = null;
        controls.buyButton = null;
        controls.closeBigButton = null;
        controls.closeSmallButton = null;
        controls.dialogText = null;
        controls.dialogTitle = null;
        controls.useButton = null;
        controls.view = null;
        controls = null;

        PrefabsHolder.UnloadConfirmDialogPrefab();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    // Factory methods

    public static void ShowDialog(InitData data)
    {
        // The default position is x 0, y 120, z -310.
        ShowDialog(data, new Vector3(0.0f, 120.0f, -310f));
    }

    public static void ShowDialog(InitData data, Vector3 position)
    {
        // While a confirm dialog is registered, from Show until its hide transition ends, further
        // calls do nothing and their actions never run.
        if (!Game.GetWindowState().ExistWindow(PANEL_NAME))
        {
            GameObject go = (GameObject)Instantiate(PrefabsHolder.GetConfirmDialogPrefab(), position, Quaternion.identity);
            go.GetComponent<ConfirmDialog>().Init(data);
            go.GetComponent<ConfirmDialog>().Show(null);
        }
    }
}
