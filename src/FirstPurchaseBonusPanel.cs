/*
 * Shows a first-purchase bonus panel with a countdown of the hours and minutes left in a 48-hour
 * window that began at the bonus start date held by FirstPurchaseBonusController. Create
 * instantiates the prefab, Init wires the two buttons, and Show registers the panel with the
 * window state and adds a dark backdrop. Hide undoes both once the dismiss transition ends and
 * then destroys the object. Either button, or the countdown running out, leads to Hide, and
 * OnDestroy unloads the prefab.
 */
using System;
using UnityEngine;
public class FirstPurchaseBonusPanel : Singleton<FirstPurchaseBonusPanel>, IPanel, IHudPanel<object>
{
    public const string PANEL_NAME = "FIRST_PURHASE_BONUS_PANEL";
    #region objects
    [SerializeField] private UIButton closeButton;
    [SerializeField] private UIButton getNowButton;
    #endregion

    #region managers
    private DarkTextureManager dark = new DarkTextureManager();
    #endregion

    #region timer
    private float timerDuration = 15.2f;
    private float curTime;
    private TimeSpan ts;
    private int s, s1, s2;
    private float innerTimer = 0;
    public SpriteText timerText_hours;
    public SpriteText timerText_minutes;
    #endregion

    #region public methods
    /// <summary>
    /// Init panel.
    /// </summary>
    public void Init(object initData)
    {
        closeButton.SetValueChangedDelegate(OnClose);
        getNowButton.SetValueChangedDelegate(OnGetNow);

    }


    /// <summary>
    /// Show panel.
    /// </summary>
    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);

        // The backdrop is centred on screen and placed one unit further along z than the panel.
        dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));

        // The delegate is attached before BringInForward starts the transition, so completeAction
        // runs when the panel has finished coming in.
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
        }
        );
        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton(false).PlayPanelAppear();
        }
        this.Panel().BringInForward();
    }
    /// <summary>
    /// Hide panel.
    /// </summary>
    public void Hide(Action<object> completeAction)
    {
        // Window removal, backdrop cleanup, the callback and Destroy all wait for the dismiss
        // transition started below, and the callback always receives null.
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if (completeAction != null)
            {
                completeAction(null);
            }

            Destroy(this.gameObject);
        }
        );
        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton(false).PlayPanelDisappear();
        }
        this.Panel().DismissForward();
    }

    #endregion

    #region private methods
    private void OnClose(IUIObject btn)
    {
        Hide(null);
    }

    private void OnGetNow(IUIObject btn)
    {
        Bank.ShowBank();
        Hide(null);
    }
    #endregion

    #region static methods
    public static void Create()
    {
        GameObject panel = ObjectUtils.CreateGameObject(PrefabsHolder.GetFirstPurchaseBonusPanelPrefab(), 0, 20, -35);
        panel.GetComponent<FirstPurchaseBonusPanel>().Init(null);
        panel.GetComponent<FirstPurchaseBonusPanel>().Show(null);
    }
    #endregion
    private void Start()
    {
        // Remaining seconds are 172800 (48 hours) minus the time since the bonus start. For
        // example, a start 10 hours ago gives 172800 - 36000 = 136800 s. If more than 48 hours
        // have passed, the value is negative and the first Update hides the panel.
        timerDuration = 172800f - (float)(DateTime.Now - Singleton<FirstPurchaseBonusController>.GetSingleton(false).GetStartOfBonusDate()).TotalSeconds;
        curTime = timerDuration;
        innerTimer = 0;
    }
    private void Update()
    {
        // innerTimer cycles from 0 up to 1 second, so the labels are rebuilt only in the first 0.1
        // s of each cycle, roughly once a second. Hours use TotalHours and can pass 24: 136800 s
        // shows 38 and 00.
        if(innerTimer < 0.1f)
        {
            ts = TimeSpan.FromSeconds(curTime);
            s1 = (int)ts.TotalHours;
            s2 = (int)ts.Minutes;
            timerText_hours.Text = string.Format("{0:00}", s1);
            timerText_minutes.Text = string.Format("{0:00}", s2);
        }
        curTime -= Time.deltaTime;
        // Once the countdown passes zero the labels are cleared and the panel hides. Update stops
        // there, so Hide is requested once.
        if(curTime < 0)
        {
            enabled = false;
            timerText_hours.Text = string.Empty;
            timerText_minutes.Text = string.Empty;
            Hide(null);
        }

        innerTimer += Time.deltaTime;
        if(innerTimer >= 1)
        {
            innerTimer = 0;
        }
    }
    private void OnDestroy()
    {
        this.closeButton = null;
        PrefabsHolder.UnloadFirstPurchaseBonusPanelPrefab();
    }
}
