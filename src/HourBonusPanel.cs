/*
 * Modal panel offering the hourly bonus. Create instantiates the prefab and wires the take and
 * close buttons. It then registers the panel as an open window, darkens the background and plays
 * the appear transition. Taking the bonus restarts the notifier's hour and adds 250 silver. Either
 * button hides the panel; after the dismiss transition the window entry is removed and the dark
 * overlay and object are destroyed. OnDestroy then unloads the prefab.
 */
using UnityEngine;

public class HourBonusPanel : Singleton<HourBonusPanel>, IPanel, IHudPanel<object>
{
    public const string PANEL_NAME = "HOUR_BONUS_PANEL";    

    [SerializeField] private UIButton takeButton;    
    [SerializeField] private UIButton closeButton;    
   
    DarkTextureManager dark = new DarkTextureManager();

    public void Init(object initData)
    {
        takeButton.SetValueChangedDelegate(OnTakeButton);
        closeButton.SetValueChangedDelegate(OnCloseButton);
    }

    public void Show(System.Action completeAction)
    {
        // While this name is registered, ExistWindows is true, so checks such as the notifier's
        // silver button and EnemyMapIcon.ShowInfo do nothing.
        Game.GetWindowState().AddWindow(PANEL_NAME);

        // The dark overlay sits one unit behind the panel on z.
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
        // Cleanup runs from the transition callback rather than straight away, so the window entry
        // and overlay stay until the dismiss animation finishes.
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
        GameObject newChoiceObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetHourBonusPanelPrefab(), 0f, 0f, -35f);


        newChoiceObj.GetComponent<HourBonusPanel>().Init(null);
        newChoiceObj.GetComponent<HourBonusPanel>().Show(null);
    }

    

    private void OnCloseButton(IUIObject btn)
    {
        Hide(null);
    }

    private void OnTakeButton(IUIObject btn)
    {        
        // Clearing the delegate first means the reward is given only once, even if the button is
        // pressed again during the hide transition.
        takeButton.SetValueChangedDelegate(null);
        Singleton<HourBonusNotifier>.GetSingleton(false).ResetTimer();
        Game.GetPlayerStats().AddSilver(250, false);
        Hide(null);
    }

    void OnDestroy()
    {            
        dark = null;

        takeButton = null;
        closeButton = null;

        // Runs after Destroy in the hide callback; Create asks PrefabsHolder for the prefab again
        // next time.
        PrefabsHolder.UnloadHourBonusPanelPrefab();
    }
}
