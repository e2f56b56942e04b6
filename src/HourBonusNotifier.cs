/*
 * Runs the hourly silver bonus: a one-hour countdown shows on a timer button, after which a silver
 * button replaces it. Remaining seconds and the wall-clock time of the last save are stored under
 * two keys, so the countdown carries across sessions. On start the time elapsed since that date is
 * subtracted, or the bonus is ready at once if more than an hour passed. ResetTimer restarts the
 * hour when the bonus is taken. The buttons are switched by enabling one and moving it to z -1
 * while the other is disabled and pushed back to z 200.
 */
using UnityEngine;

[RequireComponent(typeof(DisableIntervalReceivedHandler))]
public class HourBonusNotifier : Singleton<HourBonusNotifier>
{
    public UIButton silverBonusButton;
    public UIButton timerBonusButton;
    public SpriteText timerText;

    /// <summary>
    /// 3600 s is one hour; it is also the default remaining time when no value is saved.
    /// </summary>
    private readonly float timerDuration = 3600f;
    private string KEY = "HOUR_BONUS_REMAIN_TIME";


    private string DATE_KEY = "HOUR_BONUS_LAST_DATE";

    /// <summary>
    /// Public, so HourBonusTimerPanel can copy it when it starts.
    /// </summary>
    public float remainingTime;
    System.TimeSpan ts;
    /// <summary>
    /// Seconds since the last one-second tick; the display refreshes while it is below 0.1, and
    /// progress is saved when it reaches 1.
    /// </summary>
    float innerTimer;
    public float GetInnerTimer()
    { 
        return innerTimer;
    }
    int remainSeconds;
    int m;
    int s;

    bool bonus_ready;


    private static bool started = false;
    void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        silverBonusButton.SetValueChangedDelegate(OnSilverButton);
        timerBonusButton.SetValueChangedDelegate(OnTimerButton);

        GetComponent<DisableIntervalReceivedHandler>().RegisterAction(OnDisableIntervalReceived);        
        
       // Falls back to 3600 when the key is missing.
       remainSeconds = SaveManager.GetInt(KEY, (int)timerDuration); 

            
        // With no saved date the countdown starts a full hour, and the saved seconds are ignored.
        if (!SaveManager.HasKey(DATE_KEY) )
        {            
                silverBonusButton.controlIsEnabled = false;
                silverBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, 200f);
                timerBonusButton.controlIsEnabled = true;
                timerBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
                remainingTime = timerDuration;
                innerTimer = 0f;
        }
        else
        {
            string s = SaveManager.GetString(DATE_KEY, System.DateTime.Now.ToString());
            // A date that cannot be read, such as one saved under another language setting, reads
            // as DateTime.MinValue, so the bonus is ready at once.
            System.DateTime prevDate;
            System.DateTime.TryParse(s, out prevDate);
            float diffSeconds = (float)(System.DateTime.Now - prevDate).TotalSeconds; 

            // Example: 1800 s were saved 600 s ago, which leaves 1200. If the save is 7200 s old,
            // which is over an hour, 0 is stored. If 300 s were saved 600 s ago, remainingTime
            // becomes -300, and Update then shows the bonus as ready.
            if (diffSeconds > timerDuration)
            {               
                remainingTime = 0;
                ts = System.TimeSpan.FromSeconds(remainingTime);
                remainSeconds = (int)ts.TotalSeconds;
                SaveManager.SetInt(KEY, remainSeconds);
            }
            else
            {
                remainingTime = remainSeconds;
                remainingTime -= diffSeconds;
            }
            
        }
    }

    void OnDisableIntervalReceived(float f)
    {
    }
  


    void Update()
    {        
        // While the countdown runs, the timer button is kept active. Once remainingTime drops
        // below 0, the else branch swaps the buttons a single time, guarded by bonus_ready.
        if (remainingTime >= 0)
        {
            if (innerTimer < 0.1f)
            {
                silverBonusButton.controlIsEnabled = false;
                silverBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, 200f);
                timerBonusButton.controlIsEnabled = true;
                timerBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
                // Only minutes and seconds are passed on. At exactly 3600 the TimeSpan has Hours 1
                // and Minutes 0, so 0 and 0 are shown until the time falls below an hour.
                ts = System.TimeSpan.FromSeconds(remainingTime);
                m = ts.Minutes; s = ts.Seconds;
                timerText.Text = TextUtils.FormatTime(m, s);

                bonus_ready = false;
            }

            remainingTime -= Time.deltaTime;
            innerTimer += Time.deltaTime;
            

            if (innerTimer >= 1f)
            {
                // ts comes from the last display refresh and is truncated to whole seconds, so the
                // saved value can lag the live countdown by about a second.
                remainSeconds = (int)ts.TotalSeconds;

                // Without a profile nothing is saved this tick, and innerTimer still resets, so
                // the next attempt comes a second later.
                if (SaveManager.CurrentProfile != null)
                {
                    SaveManager.SetString(DATE_KEY, System.DateTime.Now.ToString(), true);

                    SaveManager.SetInt(KEY, remainSeconds);
                    
                }
                
                innerTimer = 0f;
            }
        }
        else if (bonus_ready == false)
        {
            // The reverse of the countdown layout: the silver button is enabled and brought
            // forward, while the timer button is disabled and pushed back.
            silverBonusButton.controlIsEnabled = true;
            silverBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
            timerBonusButton.controlIsEnabled = false;
            timerBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, 200f);
            timerText.Text = "PUSH ME";
            bonus_ready = true;
        }
        
    }



    private void OnSilverButton(IUIObject btn)
    {
        // The silver button opens the bonus panel only when no other window is registered; the
        // timer button does not check this.
        if (!(Game.GetWindowState().ExistWindows()))
        {
            HourBonusPanel.Create();
        }       
    }


    private void OnTimerButton(IUIObject btn)
    {
        {
            HourBonusTimerPanel.Create();
        }
    }


    /// <summary>
    /// Persists the fresh 3600 s but not the date key; the date is written at the next one-second
    /// save in Update.
    /// </summary>
    public void ResetTimer()
    {
        silverBonusButton.controlIsEnabled = false;
        silverBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, 200f);
        timerBonusButton.controlIsEnabled = true;
        timerBonusButton.gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
        remainingTime = timerDuration;
        innerTimer = 0f;
        ts = System.TimeSpan.FromSeconds(remainingTime);
        remainSeconds = (int)ts.TotalSeconds;
        SaveManager.SetInt(KEY, remainSeconds);
    }


}
