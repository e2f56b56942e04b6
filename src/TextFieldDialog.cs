/*
 * Shows a modal dialog with a title, one text field and positive and negative buttons. Create
 * instantiates the prefab, fills it through Init and shows it. Show registers the window and a
 * dark backdrop, and Hide removes both after its dismiss transition before destroying the dialog.
 * The button handlers hide first and call the caller's action from the hide callback, so the
 * action runs after the dialog has left the screen.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

/*
 * Used to display dialogs that include one or more editable fields.
 */
public class TextFieldDialog : MonoBehaviour, IPanel, IGameObject, IHudPanel<TextFieldDialog.Data>
{
    public const string PANEL_NAME = "TEXT_FIELD_DIALOG";
    public Controls controls;
    DarkTextureManager dark = new DarkTextureManager();

    public void Init(Data initData)
    {
        controls.Init(initData, this);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            if(completeAction != null){
                completeAction();
            }
        });

        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if(completeAction != null){
                completeAction(null);
            }
            Destroy(gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
        }
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public UnityEngine.GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Spawns the dialog at (0, 120, -50) and shows it with no completion callback, so all content
    /// comes through data.
    /// </summary>
    public static void Create(Data data)
    {
        GameObject d = (GameObject)Instantiate(PrefabsHolder.GetTextFieldDialogPrefab(), new Vector3(0, 120f, -50f), Quaternion.identity);
        d.GetComponent<TextFieldDialog>().Init(data);
        d.GetComponent<TextFieldDialog>().Show(null);
    }
    
    //-----------------------------------------------------
    //INIT DATA
    //-----------------------------------------------------
    public class Data
    {
        public string DialogTitle { get; set; }
        /// <summary>
        /// Receives the field's text when the positive button is pressed.
        /// </summary>
        public Action<string> PositiveAction { get; set; }
        public Action NegativeAction { get; set; }
        public string PositiveButtonText { get; set; }
        public string InitialText { get; set; }
    }

    //-----------------------------------------------------
    //CONTROLS
    //-----------------------------------------------------
    [Serializable]
    public class Controls : BaseViewControls<Data>
    {
        public UIButton positiveButton;
        public UIButton negativeButton;
        public SpriteText dialogTitle;
        public UITextField textField;

        public override void Init(Data data, IGameObject parent)
        {
            base.Init(data, parent);

            // Two specific titles are swapped for localized text, and "Change name" also limits
            // input to 8 characters. Any other title is shown as given.
            if(data.DialogTitle == "Input your frond code: ") {
                dialogTitle.Text = Localization.GetText("Loc_TFDialog_text2");
            } else if (data.DialogTitle == "Change name") {
                dialogTitle.Text = Localization.GetText("Loc_TFDialog_text3");
                textField.maxLength = 8;
            } else {
                dialogTitle.Text = data.DialogTitle;
            }

            // The button label follows the same rule: "Add" and "Ok" become localized labels, and
            // any other text is shown unchanged.
            if(data.PositiveButtonText == "Add") {
                positiveButton.Text = Localization.GetText("Loc_TFDialog_sendButton2");
            } else if (data.PositiveButtonText == "Ok") {
                positiveButton.Text = Localization.GetText("Loc_TFDialog_sendButton3");
            } else {
                positiveButton.Text = data.PositiveButtonText;
            }

            positiveButton.EnableButton(OnPositiveButton, null);
            negativeButton.EnableButton(OnNegativeButton, null);

            // A null or empty InitialText leaves the field as an empty string.
            if (string.IsNullOrEmpty(data.InitialText))
            {
                textField.Text = string.Empty;
            }
            else
            {
                textField.Text = data.InitialText;
            }
        }

        void OnPositiveButton(IUIObject btn)
        {
            // textField.Text is read inside the hide callback, so the action receives whatever the
            // field holds when Hide completes.
            parent.GetGameObject().GetComponent<TextFieldDialog>().Hide(t => {
                if(data.PositiveAction != null){
                    data.PositiveAction(textField.Text);
                }
            });
        }

        void OnNegativeButton(IUIObject btn)
        {
            // Cancelling also closes through Hide, so the window entry and backdrop are removed
            // before NegativeAction runs.
            parent.GetGameObject().GetComponent<TextFieldDialog>().Hide(t => {
                if(data.NegativeAction != null){
                    data.NegativeAction();
                }
            });
        }
        
        
        public override void Reset()
        {
        }
    }
}
