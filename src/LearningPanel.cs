/*
 * Shows a tutorial dialog that pages through Data.Texts one entry per press of the close button,
 * with one of two speaker figures visible. Create instantiates the prefab, calls Init and then
 * Show. Init sets the button labels, wires both buttons and shows the first text. OnNextClose
 * advances currentTextIndex and hides the panel with CloseAction once it steps past the last text.
 * The skip button asks the manual manager to skip and hides without that callback, and OnDisable
 * drops the panel's entry from the window state.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu ("Manual/Learning Panel")]
public class LearningPanel : BasePanel<LearningPanel.Data>
{
    public class Data
    {
        public List<string> Texts { get; set; }
        public Action<object> CloseAction { get; set; }
        public int SpeecherId { get; set; }
    }
    
    [SerializeField] private SpriteText spriteText = null;
    [SerializeField] private UIButton closeButton = null;
    [SerializeField] private UIButton skipButton = null;
    [SerializeField] private GameObject speecher1 = null;
    [SerializeField] private GameObject speecher2 = null;
    private int currentTextIndex = 0;

    public override string GetPanelName ()
    {
        return "LEARNING_PANEL";
    }

    public override void Init (Data initData)
    {
        base.Init (initData);
        // currentTextIndex is still 0 here, so this branch is taken only when Texts holds exactly
        // one entry; that lone text gets "Ok" unless the manual is at step "ms_100".
        if (currentTextIndex == initData.Texts.Count - 1)
        {
            if (Game.GetManualManager().GetCurrentStep() == "ms_100")
            {
                closeButton.Text = Localization.GetText("tutorial_dialog__next_button");
            }
            else
            {
                closeButton.Text = "Ok";
            }
        }
        else
        {
            closeButton.Text = Localization.GetText("tutorial_dialog__next_button");
        }
        skipButton.Text = Localization.GetText("tutorial_dialog__skip_button");
        skipButton.SetValueChangedDelegate(OnSkipTutorial);
        closeButton.SetValueChangedDelegate (OnNextClose);
        // Texts must hold at least one entry, because indexing an empty list throws here.
        spriteText.Text = initData.Texts [0];
        // SpeecherId 1 or 2 picks which figure is active; any other value logs an error and falls
        // back to figure 1.
        switch (initData.SpeecherId)
        {
            case 1:
                speecher1.gameObject.SetActiveRecursively(true);
                speecher2.gameObject.SetActiveRecursively(false);
                break;
            case 2:
                speecher1.gameObject.SetActiveRecursively(false);
                speecher2.gameObject.SetActiveRecursively(true);
                break;
            default:
                Debug.LogError("Speecher not setted");
                speecher1.gameObject.SetActiveRecursively(true);
                speecher2.gameObject.SetActiveRecursively(false);                
                break;
        }
    }
    
    void OnSkipTutorial (IUIObject btn)
    {
        Game.GetManualManager().SkipManual();
        // Passes null rather than CloseAction, so skipping does not run the caller's close
        // callback.
        Hide(null);
    }

    void OnDisable ()
    {
        // Checks first so the window record is removed only if it was registered under this
        // panel's name.
        if (Game.GetWindowState().ExistWindow(GetPanelName()))
        {
            Game.GetWindowState().RemoveWindow(GetPanelName());
        }
    }
    
	void OnNextClose (IUIObject btn)
    {
		// With 3 texts, presses move the index to 1, then to 2 (last text, label "Ok"), then to 3,
		// which equals Count and hides the panel with CloseAction.
		currentTextIndex++;
		if (currentTextIndex == GetPanelData().Texts.Count)
		{
            Hide(GetPanelData().CloseAction);
		}
		else
		{
			if (currentTextIndex == GetPanelData().Texts.Count-1)
			{
				closeButton.Text = "Ok";
				spriteText.Text = GetPanelData().Texts[currentTextIndex];
			}
			else
			{
				spriteText.Text = GetPanelData().Texts[currentTextIndex];
			}
		}
    }

    public static GameObject Create (Data lpData)
    {
        GameObject prefab = PrefabsHolder.GetLearningPanelPrefab ();
        GameObject obj = ObjectUtils.CreateGameObject (prefab, 0, 0, -150);
        obj.GetComponent<LearningPanel> ().Init (lpData);
        obj.GetComponent<LearningPanel> ().Show (null);
        return obj;
    }

}
