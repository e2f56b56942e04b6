/*
 * Keeps a single buffs panel alive across scene loads, waits until the game reports it is
 * initialized, then wires the toggle button and slides the panel in. Two separate states drive its
 * position. isShown is flipped by the show/hide transitions and chooses between the shown and
 * collapsed spots. currentMode is set on every scene load and parks the panel far off screen in
 * search locations. Hidden mode wins over isShown whenever the mode position is applied.
 */
using Veltafen.DataResources;
using System.Collections;
using UnityEngine;

/// <summary>
/// Панель активных баффов.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class ActiveBuffsPanel : MonoBehaviour 
{
    /// <summary>
    /// Кнопка показать \ скрыть панель.
    /// </summary>
    [SerializeField]
    private UIButton showHideButton;
    
    /// <summary>
    /// Changed only inside transition-complete delegates, so while a transition is running it still
    /// holds the previous state.
    /// </summary>
    private bool isShown;
    
    public enum Mode
    {
        Hidden, Visible
    };
    
    /// <summary>
    /// Starts Visible and changes only through SetMode, which OnLevelWasLoaded calls.
    /// </summary>
    private Mode currentMode = Mode.Visible;
    
    /// <summary>
    /// These are instance fields, not constants. The shown and collapsed positions differ only in y
    /// (651 vs 820.8), and the hidden one puts the panel at 5000, 5000.
    /// </summary>
    private Vector3 SHOWN_POSITION      = new Vector3(496.0f, 651.0f, -25.0f);
    private Vector3 NOT_SHOWN_POSITION  = new Vector3(496.0f, 820.8f, -25.0f);
    private Vector3 HIDDEN_POSITION     = new Vector3(5000.0f, 5000.0f, -25.0f);
    
    /// <summary>
    /// Создана ли панель?
    /// </summary>
    private static bool created = false;

    private void Awake()
    {
        // The static flag lets the first instance to wake up persist across scenes; any later
        // copy, such as one in a newly loaded scene, destroys its own GameObject.
        if (!created)
        {
            created = true;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(cor_Init());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public IEnumerator cor_Init() 
    {
        // Polls every 0.2 s with no timeout, so the button stays unwired until GameController
        // reports initialization.
        while (!Singleton<GameController>.GetSingleton().GameInitialized) 
        {
            yield return new WaitForSeconds(0.2f);
        }
        
        showHideButton.SetValueChangedDelegate(OnShowHideButton);

        Show();
    }

    /// <summary>
    /// Устанавливает позицию в соответствии с текущим состоянием.
    /// </summary>
    private void SetShownPosition() 
    {   
        // Only reached through SetModePosition when the mode is Visible.
        if (isShown)
        {
            transform.localPosition = SHOWN_POSITION;
        }
        else
        {
            transform.localPosition = NOT_SHOWN_POSITION;
        }
    }
    
    /// <summary>
    /// Устанавливает позицию в соответствии с текущим режимом.
    /// </summary>
    private void SetModePosition()
    {   
        if (currentMode == Mode.Hidden)
        {
            transform.localPosition = HIDDEN_POSITION;
        }
        else
        {
            SetShownPosition();
        }
    }

    private void SetMode(Mode m)
    {
        currentMode = m;
        SetModePosition();
    }

    private void OnShowHideButton(IUIObject btn) 
    {
        // Toggling is ignored until the manual is completed and while a transition is still
        // running, because isShown only updates when a transition ends.
        if (Game.GetManualManager().IsManualCompleted() && !this.Panel().IsTransitioning)
        {
            if (isShown)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }

    /// <summary>
    /// Показать панель.
    /// </summary>
    public void Show()
    {
        // The temporary delegate marks the panel shown only once the bring-in transition
        // completes.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => 
        {
            isShown = true;
        });
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    /// <summary>
    /// Скрыть панель.
    /// </summary>
    public void Hide()
    {
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => 
        {
            isShown = false;
        });
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
    
    private void OnLevelWasLoaded(int lvl)
    {
        // Scene loads before initialization leave the mode unchanged.
        if (!Singleton<GameController>.GetSingleton().GameInitialized) return;

        LocationType locationType = Res.GetLocationManager().GetLocationType(
            Singleton<SceneManager>.GetSingleton().GetSceneId());
        
        // For example, a search location gives Hidden and moves the panel to 5000, 5000; any other
        // location type gives Visible, which repositions the panel from isShown.
        if (locationType == LocationType.search)
        {
            SetMode(Mode.Hidden);
        }
        else
        {
            SetMode(Mode.Visible);
        }
    }
}
