/*
 * Asks the player for a name and passes it to an action supplied by the caller. Create
 * instantiates the prefab. Init sets up the close button and text field for standalone or other
 * builds. SetHideAction stores the action that OnOk later hands to Hide. Validate, registered on
 * the field, keeps only letters, digits and spaces. OnOk rejects an empty, blank, placeholder or
 * already used name by showing an error line; otherwise it saves, records the name and hides. Hide
 * passes the recorded CompleteData, or null if none was recorded, to the action when the dismiss
 * transition ends.
 */
using UnityEngine;
using Veltafen.DataResources;
using System;
using Loc = Veltafen.DataResources.Localization;

public class InputNameDialog : BasePanel<object>
{
    [SerializeField] UIButton okButton;
    [SerializeField] UIButton closeButton;
    [SerializeField] UITextField nameTextField;
    [SerializeField] SpriteText errorText;

    /// <summary>
    /// Set by Create after Init; only OnOk hands it to Hide, while OnClose hides with no action.
    /// </summary>
    private Action<object> hideAction;

    /// <summary>
    /// Stays null until OnOk accepts a name; Hide gives it to the completion action.
    /// </summary>
    private CompleteData data;

    public void SetHideAction(Action<object> action)
    {
        this.hideAction = action;
    }

    public override string GetPanelName()
    {
        return "INPUT_NAME_DIALOG";
    }

    public override void Init(object initData)
    {
        base.Init(initData);

        // Standalone builds always allow closing and prefill the field from InputData.Name. Other
        // builds keep the close button hidden until a name has been typed before, and start with
        // an empty field capped at 8 characters.
        if(CrSettings.EnableStandaloneBuild)
        {      
            closeButton.SetValueChangedDelegate(OnClose);
            nameTextField.Text = (initData as InputData).Name;
        }
        else
        {
            if(!LocalSaver.IsNameTyped())
            {
                closeButton.gameObject.SetActiveRecursively(false);
            }
            else
            {
                closeButton.SetValueChangedDelegate(OnClose);
            }

            nameTextField.Text = String.Empty;    
            nameTextField.maxLength = 8;      
        }
        
        nameTextField.SetValidationDelegate(Validate);
        okButton.SetValueChangedDelegate(OnOk);

        // The field gets input focus right away, so the player can type without clicking it.
        UIManager.instance.FocusObject = nameTextField;
    }

    private void SetError()
    {
        errorText.SetColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
        errorText.Text = Loc.GetText("input_name_dlg_error_text");
    }

    private void SetNormal()
    {
        errorText.SetColor(new Color(0.0f, 0.0f, 0.0f, 1.0f));
        errorText.Text = Loc.GetText("s7_type_name");
    }

    /// <summary>
    /// Filters each edit and puts the caret at the end: "Ann-Marie 2!" becomes "AnnMarie 2", 10
    /// characters, so pos is 10; anything past 10 characters after filtering is cut. Null or empty
    /// text sets pos to 0 and is returned unchanged.
    /// </summary>
    private string Validate(UITextField tf, string text, ref int pos)
    {
        // Resetting here means any edit after a rejected OK brings back the normal prompt.
        SetNormal();

        if(text != null)
        {
            if(text.Length > 0)
            {
                string str = String.Empty;
                for(int i = 0; i < text.Length; ++i) 
                {
                    if(char.IsLetterOrDigit(text[i]) || text[i] == ' ')
                    {
                        str += text[i];        
                    }  
                }

                text = str;

                if(text.Length > 10)
                {
                    text = text.Substring(0, 10);
                }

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
    /// Same filtering as Validate but with a 16-character cap, writing the result straight back to
    /// the field.
    /// </summary>
    private void OnTextChanged(IUIObject btn)
    {
        SetNormal();
        string text = nameTextField.Text;

        if(text != null)
        {
            if(text.Length > 0)
            {
                string str = String.Empty;
                for(int i = 0; i < text.Length; ++i) 
                {
                    if(char.IsLetterOrDigit(text[i]) || text[i] == ' ')
                    {
                        str += text[i];        
                    }  
                }

                text = str;

                if(text.Length > 16)
                {
                    text = text.Substring(0, 16);
                }
                
            }
        }

        nameTextField.Text = text;
    }

    /// <summary>
    /// Exact, case-sensitive comparison against the Name of every saved profile.
    /// </summary>
    private bool isExistName(string name)
    {
        foreach(var item in SaveManager.ProfileList.Values)
        {
            if(item.Name == name) return true;
        }

        return false;
    }

    private void OnOk(IUIObject btn)
    {
        string name = nameTextField.Text;

        // Rejected when empty, blank after trimming, equal when trimmed to the localized
        // s7_choose_your_name text, or already used by a saved profile.
        if(name.Length == 0 || name.Trim() == Loc.GetText("s7_choose_your_name") || string.IsNullOrEmpty(name.Trim()) || isExistName(name))
        {
            SetError();
        }
        else
        {
            // Game.Save runs before data is set, and the untrimmed field text becomes the recorded
            // name.
            Game.Save();
            data = new CompleteData() {name = nameTextField.Text};
            Hide(hideAction);
        }
    }

    private void OnClose(IUIObject btn)
    {
        Hide(null);
    }

    /// <summary>
    /// Passes data rather than null to the action, and plays the panel-disappear sound only once
    /// the dismiss transition has ended.
    /// </summary>
    public override void Hide(Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(GetPanelName());
            
            dark.Destroy();

            if (completeAction != null)
            {
                completeAction(data);
            }

            if(Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }

            Destroy(gameObject);
        });
        
        this.Panel().DismissForward();
    }

    /// <summary>
    /// Both branches create the same prefab at (0, 120, -200); firstStart only hides the close
    /// button before Init runs.
    /// </summary>
    public static void Create(object data = null, Action<object> hideAction = null, bool firstStart = false)
    {
        Debug.Log("Create Input Dialog");

        GameObject go = null;

        if(firstStart)
        {
            go = ObjectUtils.CreateGameObject(PrefabsHolder.GetInputNameDialogPrefab(), 0.0f, 120.0f, -200f);
            go.GetComponent<InputNameDialog>().closeButton.gameObject.SetActive(false);
        }
        else
        {
            go = ObjectUtils.CreateGameObject(PrefabsHolder.GetInputNameDialogPrefab(), 0.0f, 120.0f, -200f);
        }

        go.GetComponent<InputNameDialog>().Init(data);
        // The hide action is stored after Init and before Show, so it is already in place by the
        // time OK can be pressed.
        go.GetComponent<InputNameDialog>().SetHideAction(hideAction);
        go.GetComponent<InputNameDialog>().Show(null);
    }
}
