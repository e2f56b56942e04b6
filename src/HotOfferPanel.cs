/*
 * Shows a hot offer panel with a countdown that closes it on its own. Create builds the prefab,
 * wires both buttons to Hide through Init, and shows it over a dark backdrop registered in the
 * window state. Hide defers cleanup and destruction to the dismiss transition. Start loads the
 * timer, and Update counts it down each frame, writing the tens and units digits to two separate
 * text sprites.
 */
using UnityEngine;
using System;

public class HotOfferPanel : Singleton<HotOfferPanel>, IPanel, IHudPanel<object>
{
    public const string PANEL_NAME = "HOT_OFFER_PANEL";

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIButton buyButton;

    public SpriteText timerText1;
    public SpriteText timerText2;

    private float curTime;

    private TimeSpan ts;

    private int s;
    private int s1;
    private int s2;

    /// <summary>
    /// Seconds shown at start; the tens digit can only be 0 or 1, so the display fits values below
    /// 20.
    /// </summary>
    private float timerDuration = 15.2f;
    private DarkTextureManager dark = new DarkTextureManager();

    public void Init(object initData)
    {
        closeButton.SetValueChangedDelegate(OnClose);
        buyButton.SetValueChangedDelegate(OnBuy);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
                completeAction();
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        this.Panel().BringInForward();
    }

    public void Hide(Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate((p, t) =>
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

    private void OnClose(IUIObject btn)
    {
        Hide (null);
    }

    private void OnBuy(IUIObject btn)
    {
        // Buying closes the panel the same way the close button does.
        Hide(null);
    }

    public static void Create()
    {
        GameObject gmo = ObjectUtils.CreateGameObject(PrefabsHolder.GetHotOfferPanelPrefab(), 0f, 20f, -35);
        gmo.GetComponent<HotOfferPanel>().Init(null);
        gmo.GetComponent<HotOfferPanel>().Show(null);
    }

    void Start()
    {
        curTime = timerDuration;
    }

    void Update()
    {
        if (curTime < 0f)
        {
            // Disabling the component stops further Update calls, so Hide runs once.
            enabled = false;
            Hide(null);
            return;
        }

        ts = TimeSpan.FromSeconds(curTime);
        s = ts.Seconds;
        // Example: curTime 12.7 gives ts.Seconds 12, so s1 is 1 and s2 is 2, shown as "1" and "2";
        // at 7.4 it shows "0" and "7".
        s2 = s%10;
        if (s < 10)
            s1 = 0;
        else
            s1 = 1;
        timerText1.Text = s1.ToString();
        timerText2.Text = s2.ToString();
        curTime -= Time.deltaTime;
    }
}
