/*
 * Modal panel showing the time left until the hourly bonus, opened from the notifier's timer
 * button. At Start it copies the notifier's remaining time and inner timer, then counts down on
 * its own each frame. It refreshes the seconds and minutes texts and hides itself once the
 * countdown passes zero. Show and Hide register the window, darken the background and destroy the
 * object after the dismiss transition, as HourBonusPanel does. Init starts the take button
 * disabled.
 */
using UnityEngine;

public class HourBonusTimerPanel : Singleton<HourBonusTimerPanel>, IPanel, IHudPanel<object>
{
    public const string PANEL_NAME = "HOUR_BONUS_TIMER_PANEL";

    DarkTextureManager dark = new DarkTextureManager();
    [SerializeField]
    private UIButton takeButton;
    [SerializeField]
    private UIButton closeButton;
    /// <summary>
    /// Initial value only; Start replaces it with the notifier's remaining time.
    /// </summary>
    private float timerDuration = 15.2f;
    public SpriteText timerText1;
    public SpriteText timerText2;
    private float curTime;
    float innerTimer;
    System.TimeSpan ts;
    private int s;

    /// <summary>
    /// s1 holds the seconds shown in timerText1 and s2 the minutes shown in timerText2.
    /// </summary>
    private int s1;
    private int s2;
    private bool hideRequested;
	
    public void Init(object initData)
    {
        takeButton.SetValueChangedDelegate(OnTakeButton);
        takeButton.controlIsEnabled = false;        
        closeButton.SetValueChangedDelegate(OnCloseButton);        
    }

    public void Show(System.Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);        

        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));

        this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            if (completeAction != null)
                completeAction();
        });

        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();

        this.Panel().BringInForward();
    }

    public void Hide(System.Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);            
            dark.Destroy();

            if (completeAction != null)
                completeAction(null);

            Destroy(gameObject);
        });

        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();

        this.Panel().DismissForward();
    }

    public static void Create()
    {
        GameObject newChoiceObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetHourBonusTimerPanelPrefab(), 0f, 0f, -35f);


        newChoiceObj.GetComponent<HourBonusTimerPanel>().Init(null);
        newChoiceObj.GetComponent<HourBonusTimerPanel>().Show(null);
    }    

    void Start()
    {
         // The copy is taken once. The panel does not read the notifier again, so the two
         // countdowns run separately from the same starting point.
         timerDuration = Singleton<HourBonusNotifier>.GetSingleton(false).remainingTime;
         curTime = timerDuration;
         // Starting from the notifier's inner timer keeps this panel's text refreshes in step with
         // the notifier's.
         innerTimer = Singleton<HourBonusNotifier>.GetSingleton(false).GetInnerTimer();
         ts = System.TimeSpan.FromSeconds(curTime);
         s1 = ts.Seconds;
         s2=ts.Minutes;
         // "{0:00}" pads to two digits, so 7 shows as "07".
         timerText1.Text = string.Format("{0:00}", s1);
         timerText2.Text = string.Format("{0:00}", s2);
         
    }
    void Update()
    {
        // hideRequested makes Hide run once, although Update keeps running during the dismiss
        // transition.
        if (curTime < 0 && !hideRequested)
        {
            hideRequested = true;
            Hide(null);
        }

        // Refreshes only while innerTimer is below 0.1, just after each one-second wrap, so the
        // digits change about once a second.
        if (innerTimer < 0.1f)
             {
                 ts = System.TimeSpan.FromSeconds(curTime);
                 s1 = ts.Seconds;                 
                 s2 = ts.Minutes;
                 timerText1.Text = string.Format("{0:00}", s1);
                 timerText2.Text = string.Format("{0:00}", s2);
             }
        
         curTime -= Time.deltaTime;
         innerTimer += Time.deltaTime;
         if (innerTimer >= 1f)
         {
             innerTimer = 0f;
         }
    }

    void OnDestroy()
    {
        takeButton = null;
        closeButton = null;
        timerText1 = null;
        timerText2 = null;
        dark = null;

        PrefabsHolder.UnloadHourBonusTimerPanelPrefab();
    }

    private void OnCloseButton(IUIObject btn)
    {
        Hide(null);
    }

    private void OnTakeButton(IUIObject btn)
    {        
    }    
    
}
