/*
 * Shows the in-game settings panel over a dark backdrop and sends its buttons to the settings
 * screen, a return-to-map confirmation, or closing with a save. Create instantiates the prefab and
 * calls Init, which wires the buttons one frame later through a coroutine. It then calls Show,
 * which registers the window and plays the bring-in transition. Hide undoes this once its dismiss
 * transition finishes: it unregisters the window, removes the backdrop, runs the caller's
 * follow-up and destroys the object. Any panel opened from a button therefore appears only after
 * this one has been dismissed.
 */
using System;
using System.Collections;
using Veltafen.DataResources;
using UnityEngine;

[RequireComponent(typeof (UIPanel))]
public class GameSettingsPanel : Singleton<GameSettingsPanel>, IPanel, IHudPanel<object>
{
    private const string RESTART_ALLREADY_USED = "RESTART_BUTTON_ALLREADY_WAS_USED";
    public const string PANEL_NAME = "GAME_SETTINGS_PANEL";
    /// <summary>
    /// Backdrop created in Show behind the panel and destroyed inside Hide's transition callback.
    /// </summary>
    private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIButton closeSmallButton;

    [SerializeField]
    private UIButton settungsButton;

    [SerializeField]
    private UIButton mainMapButton;

    public static void Create()
    {
        GameObject obj2 = ObjectUtils.CreateGameObject(PrefabsHolder.GetGameSettingsPanelPrefab(), 0f, 120f, -230f);
        obj2.GetComponent<GameSettingsPanel>().Init(null);
        obj2.GetComponent<GameSettingsPanel>().Show(null);
    }

    private IEnumerator CorInit()
    {
        // A zero-second wait still suspends the coroutine until a later frame, so the buttons are
        // wired after Create has returned and Show has started.
        yield return new WaitForSeconds(0f);
        this.settungsButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnSettingsButton));
        this.mainMapButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnMainMapButton));
        // The map button stays visible but cannot be used until the manual manager reports
        // IsManualCompleted as true.
        if (!Game.GetManualManager().IsManualCompleted())
        {
            this.mainMapButton.controlIsEnabled = false;
        }
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnCloseButton));
        // Both close buttons share one handler, so either one saves before hiding.
        this.closeSmallButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnCloseButton));
    }

    private void OnDestroy()
    {
        this.dark = null;
        this.closeButton = null;
        this.closeSmallButton = null;
        PrefabsHolder.UnloadGameSettingsPanelPrefab();
    }

    private void OnExit(IUIObject btn)
    {
        Texture2D icon = Resources.Load<Texture2D>("Textures/tutorial_icon");
        InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data {
            Title = Veltafen.DataResources.Localization.GetText("Loc_ExitPanel_Title"),
            Message = Veltafen.DataResources.Localization.GetText("Loc_ExitPanel_Message"),
            PositiveButtonTitle = Veltafen.DataResources.Localization.GetText("Loc_ExitPanel_okButton"),
            NegativeButtonTitle = Veltafen.DataResources.Localization.GetText("Loc_ExitPanel_closeButton"),
            PositiveAction = new Action(this.completeExit),
            Icon = icon
        };
        InfoIconDialogYesNo.Create(d);
    }

    private void OnMainMapButton(IUIObject btn)
    {
        // The confirmation box is built only after this panel's dismiss transition ends.
        // Confirming ends the current search with a fail status, and the negative action is null,
        // so declining runs nothing extra.
        this.Hide(delegate (object t) {
            string positiveLable = Veltafen.DataResources.Localization.GetText("Loc_ambp_positiveBtn");
            string negativeLable = Veltafen.DataResources.Localization.GetText("Loc_ambp_negativeBtn");
            Action positiveAction = delegate {
                Singleton<SearchManager>.GetSingleton(false).EndSearch(SearchResultStatus.fail, 0.01f);
            };
            Action negativeAction = null;
            string dialogText = Veltafen.DataResources.Localization.GetText("Loc_ambp_text");
            ActionMessageBoxPanel.Data d = new ActionMessageBoxPanel.Data {
                PositiveButtonTitle = positiveLable,
                NegativeButtonTitle = negativeLable,
                DialogText = dialogText,
                PositiveAction = positiveAction,
                NegativeAction = negativeAction
            };
            ActionMessageBoxPanel.Create(d);
        });
    }

    private void OnSettingsButton(IUIObject btn)
    {
        this.Hide(delegate (object t) {
            SettingsPanel.Create();
        });
    }

    private void OnCloseButton(IUIObject btn)
    {
        // The save happens before the dismiss transition starts, not in its completion callback.
        Game.Save();
        this.Hide(null);
    }

    private void completeExit()
    {
        Game.Save();
        Application.Quit();
    }

    public void Hide(Action<object> completeAction)
    {
        // Runs when the dismiss transition completes. The window key removed here must match the
        // one Show added, and the follow-up runs before the object is destroyed.
        this.Panel().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t) {
            Game.GetWindowState().RemoveWindow("GAME_SETTINGS_PANEL");
            this.dark.Destroy();
            if (completeAction != null)
            {
                completeAction(null);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        });
        // The sound manager singleton may be absent, in which case the sound is skipped.
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
        }
        this.Panel().DismissForward();
    }

    public void Init(object initData)
    {
        base.StartCoroutine(this.CorInit());
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow("GAME_SETTINGS_PANEL");
        // The backdrop is placed at the panel's z plus one, one unit behind the panel on that
        // axis.
        this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
        this.Panel().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t) {
            if (completeAction != null)
            {
                completeAction();
            }
        });
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        }
        this.Panel().BringInForward();
    }
}
