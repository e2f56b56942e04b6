/*
 * Lets the player type a display name, filters it to letters, digits and spaces, and saves it on
 * OK. Create opens the dialog prefilled with the current player name. Init expects an InputData
 * and wires the text field's validation delegate and both buttons. OK accepts the name only if it
 * is non-blank and differs from the localized placeholder. It then stores the name, writes the
 * user record when storage has a player, saves and hides; any rejection shows the error line
 * instead.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

public class InputNameDialogNew : MonoBehaviour, IPanel, IHudPanel<object>
{
    [SerializeField] private UIButton okButton;
    [SerializeField] private UIButton closeButton;
    [SerializeField] private UITextField nameTextField;
    [SerializeField] private SpriteText errorText;
    /// <summary>
    /// Darkened backdrop created in Show one unit behind the panel and destroyed only after the
    /// dismiss transition.
    /// </summary>
    public DarkTextureManager dark = new DarkTextureManager();
    /////////////////////////////////////////////////////////
    private string PANEL_NAME = "INPUT_NAME_DIALOG";

    public InputNameDialogNew()
    {
    }

    /////////////////////////////////////////////////////////
    public void Init(object initData)
    {
        closeButton.SetValueChangedDelegate(OnClose);
        // initData must be an InputData; anything else leaves inputData null, and reading Name on
        // the next line throws.
        InputData inputData = initData as InputData;
        closeButton.SetValueChangedDelegate(OnClose);
        nameTextField.Text = inputData.Name;
        nameTextField.maxLength = 8;
        nameTextField.SetValidationDelegate(Validate);
        okButton.SetValueChangedDelegate(OnOk);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
                completeAction();
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        // The window entry, backdrop and object stay until the dismiss transition calls back.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if (completeAction != null)
                completeAction(null);
            Destroy(gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    private void SetError()
    {
        errorText.SetColor(new Color(1, 0, 0, 1));
        errorText.Text = Localization.GetText("input_name_dlg_error_text");
    }

    private void SetNormal()
    {
        errorText.SetColor(new Color(0, 0, 0, 1));
        errorText.Text = Localization.GetText("s7_type_name");
    }

    ///////////////////////////////////////////////////
    private string Validate(UITextField tf, string text, ref int pos)
    {
        // Called with the edited text and the caret position by reference; each edit first
        // restores the normal prompt, clearing any earlier error.
        SetNormal();
        if (text != null)
        {
            if (text.Length > 0)
            {
                string temp = string.Empty;
                // Every character other than a letter, digit or space is dropped: "Al_x 7!"
                // becomes "Alx 7" and the caret moves to 5, its end.
                for (int i = 0; i < text.Length; i++)
                {
                    if (Char.IsLetterOrDigit(text[i]) || text[i] == ' ')
                        temp = temp + text[i];
                }
                text = temp;
                // The filtered result is also capped at 16 characters.
                if (text.Length > 16)
                    text = text.Substring(0, 16);
                pos = text.Length;
            }
            else
            {
                pos = 0;
            }
        }
        else
        {
            pos = 0;
        }
        return text;
    }

    /// <summary>
    /// Runs the same filtering as Validate on the field's current text and writes the result back;
    /// a null text is written back unchanged.
    /// </summary>
    private void OnTextChanged(IUIObject btn)
    {
        SetNormal();
        string text = nameTextField.Text;
        if (text != null)
        {
            if (text.Length > 0)
            {
                string temp = string.Empty;
                for (int i = 0; i < text.Length; i++)
                {
                    if (Char.IsLetterOrDigit(text[i]) || text[i] == ' ')
                        temp = temp + text[i];
                }
                text = temp;
                if (text.Length > 16)
                    text = text.Substring(0, 16);
            }
        }

        nameTextField.Text = text;
    }
    ///////////////////////////////////////////////////
    private void OnOk(IUIObject btn)
    {
        if (nameTextField.Text.Length > 0)
        {
            // A name made only of spaces is rejected.
            if (!string.IsNullOrEmpty(nameTextField.Text.Trim()))
            {
                // Leaving the localized placeholder in the field counts as no name.
                if (nameTextField.Text.Trim() != Localization.GetText("s7_choose_your_name"))
                {
                    Game.GetPlayerStats().SetName(nameTextField.Text);

					// The user record is written only when storage has an initialized player; it
					// reads back the name just set, together with the player's id, level and
					// avatar.
					if (Game.StorageManager.PlayerInitialized()) {
						long playerId = Game.StorageManager.GetUserManager().GetPlayerId(); 
						string playerName = Game.GetPlayerStats().GetName();
						int playerLevel = Game.GetPlayerStats().GetLevel();
						int playerAvatar = Game.GetPlayerStats().GetAvatar();
						Game.StorageManager.WriteUser(playerId, playerName, playerLevel, playerAvatar); 
					}

                    Game.Save();
                    LocalSaver.SetNameTyped(true);
                    Hide(null);
                }
                else
                {
                    SetError();
                }
            }
            else
            {
                SetError();
            }
        }
        else
        {
            SetError();
        }
    }

    /// <summary>
    /// Closing discards the edit; nothing is stored.
    /// </summary>
    private void OnClose(IUIObject btn)
    {
        Hide(null);
    }

    public static void Create()
    {
        GameObject gmo = ObjectUtils.CreateGameObject(PrefabsHolder.GetInputNameDialogNewPrefab(), 0f, 120f, -50);
        gmo.GetComponent<InputNameDialogNew>().Init(new InputData(null, Game.GetPlayerStats().GetName()));
        gmo.GetComponent<InputNameDialogNew>().Show(null);
    }
}
