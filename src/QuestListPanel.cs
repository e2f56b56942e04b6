/*
 * Keeps one panel listing started quests alive across scene loads. It slides between a shown and a
 * collapsed position and moves off-screen in search locations. Awake keeps the first instance;
 * cor_Init waits for GameController to be initialized, then initializes the list controller, wires
 * the show/hide button and shows the panel. Its position comes from two separate states:
 * currentMode (Hidden moves it far away) and isShown (which picks the shown or collapsed spot).
 * isShown changes only when a Show or Hide transition finishes.
 */
using System.Collections;
using System.Collections.Generic;
using Veltafen.Quests;
using UnityEngine;
using Veltafen.DataResources;


[RequireComponent(typeof(UIPanel))]
public class QuestListPanel : Singleton<QuestListPanel> {
    public enum Mode {
        Hidden,
        Visible
    }

    [SerializeField]
    private UIButton showHideButton;
    [SerializeField]
    private StartedQuestListController questListController;


    private bool isShown = false;
    /// <summary>
    /// Starts Visible; OnLevelWasLoaded changes it once the game is initialized.
    /// </summary>
    private Mode currentMode = Mode.Visible;


    /// <summary>
    /// Static flag shared by all instances, so later copies destroy themselves in Awake.
    /// </summary>
    private static bool created = false;
    /// <summary>
    /// Local positions: shown and collapsed differ only in y (667 against 803). Hidden sits at
    /// 5000,5000 with the same z.
    /// </summary>
    private Vector3 SHOWN_POSITION = new Vector3(-560, 667, -25);
    private Vector3 NOT_SHOWN_POSITION = new Vector3(-560, 803, -25);
    private Vector3 HIDDEN_POSITION = new Vector3(5000, 5000, -25);

    private void SetShownPosition() {
        if (isShown) {
            transform.localPosition = SHOWN_POSITION;
        } else {
            transform.localPosition = NOT_SHOWN_POSITION;
        }
    }

    private void SetModePosition() {
        if (currentMode == Mode.Hidden) {
            this.transform.localPosition = HIDDEN_POSITION;
        } else {
            SetShownPosition();
        }
    }

    private void SetMode(Mode m) {
        currentMode = m;
        SetModePosition();
    }

    void Awake() {
        if (!created) {
            created = true;
            DontDestroyOnLoad(this.gameObject);
            StartCoroutine(cor_Init());
        } else {
            Destroy(this.gameObject);
            return;
        }
    }

    public void Reload() {
        questListController.Refresh();
    }

    private IEnumerator cor_Init() {
        // Checks every 0.2 s; nothing is wired or shown until initialization is reported.
        while (!Singleton<GameController>.GetSingleton().GameInitialized) {
            yield return new WaitForSeconds(0.2f);
        }

        questListController.Init();
        showHideButton.SetValueChangedDelegate(OnShowHideButton);
        Show();
    }

    void OnLevelWasLoaded(int lvl) {
        if (!Singleton<GameController>.GetSingleton().GameInitialized) {
            return;
        }

        // Every location type other than search gives Visible, which restores the shown or
        // collapsed position from isShown.
        if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId())
            == LocationType.search) {
            SetMode(Mode.Hidden);
        } else {
            SetMode(Mode.Visible);
        }
    }

    void OnShowHideButton(IUIObject btn) {
        // Presses do nothing until the manual is completed, or while a transition is running, so a
        // toggle cannot start during another.
        if (Game.GetManualManager().IsManualCompleted()) {
            if (!this.Panel().IsTransitioning) {
                if (isShown) {
                    Hide();
                } else {
                    Show();
                }
            }
        }
    }

    public void Show() {
        GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
            isShown = true;
            return;
        });

        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide() {
        GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
            isShown = false;
            return;
        });

        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
}
