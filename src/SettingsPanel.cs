/*
 * Settings popup built from a prefab. Create instantiates it, Init starts a coroutine that wires
 * the controls, and Show registers the window, dims the scene and plays the appear transition. Its
 * controls set sound and music volume, toggle full screen or open social pages, open the credits
 * or movie panels, and, after a story set and a quest are complete, switch between normal and
 * nightmare modes or restart the story once. Hide unregisters the window, removes the dimming,
 * runs the caller's callback and destroys the object when its transition ends.
 */
using Veltafen.DataResources;
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SettingsPanel : Singleton<SettingsPanel>, IPanel, IHudPanel<object>
{
	/// <summary>
	/// Name used to add and remove this panel in the window state.
	/// </summary>
	public const string PANEL_NAME = "SETTINGS_PANEL";

	/// <summary>
	/// Save key that records whether the one-time story restart has been used.
	/// </summary>
	private const string RESTART_ALLREADY_USED = "RESTART_BUTTON_ALLREADY_WAS_USED";

    /// <summary>
    /// Dimming layer created in Show and destroyed in Hide's transition callback.
    /// </summary>
    private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();

    [SerializeField]
	private UISlider soundsSlider;

	[SerializeField]
	private UISlider musicSlider;

	[SerializeField]
	private UIButton fullScreenButton;

    [SerializeField]
    private Sprite fullScreenContainer;

    [SerializeField]
	private UIButton closeButton;

	[SerializeField]
	private UIButton closeSmallButton;

	[SerializeField]
	private UIButton aboutButton;

	[SerializeField]
	private UIButton movieButton;

    [SerializeField]
    private UIButton restartButton;

    [SerializeField]
    private UIButton switchModeButton;

	[SerializeField]
	private UIButton facebookButton;

	[SerializeField]
	private UIButton twitterButton;

	public void Init(object initData)
	{
        StartCoroutine(CorInit());
	}

    /// <summary>
    /// The slider handlers are cleared first and attached again only after the stored volumes are
    /// assigned, so loading those values does not run OnSoundSlider or OnMusicSlider.
    /// </summary>
    private IEnumerator CorInit()
    {
        soundsSlider.SetValueChangedDelegate(null);
        musicSlider.SetValueChangedDelegate(null);

        // With the network feature on, the Facebook button is wired; otherwise the full screen
        // toggle is shown.
        if (CrSettings.EnableNetworkFeature)
        {
            facebookButton.SetValueChangedDelegate(OnFacebookButton);
        }
        else
        {
            fullScreenContainer.gameObject.SetActive(true);
            fullScreenButton.Text = Localization.GetText("Loc_ettingsP_screenMode");
            fullScreenButton.SetValueChangedDelegate(OnFullScreen);
            // Icon index 1 means windowed and 0 means full screen, which selects
            // Textures/Settings/1 or Textures/Settings/0.
            int index = 1;

            if (Screen.fullScreen)
            {
                index = 0;
            }

            fullScreenContainer.gameObject.GetComponent<SpriteBase>().SetTex(Resources.Load("Textures/Settings/" + index) as Texture2D);
        }

        yield return new WaitForSeconds(0.2f);

        soundsSlider.Value = SoundManager.GetSingleton().GetVolume();
        musicSlider.Value = MusicManager.GetSingleton().GetVolume();

        PushController.GetSingleton().SetHealthPushesEnabled(true);
        PushController.GetSingleton().SetLeavePushesEnabled(true);

        soundsSlider.SetValueChangedDelegate(OnSoundSlider);
        musicSlider.SetValueChangedDelegate(OnMusicSlider);

        // A standalone build turns the close button into Exit, which asks for confirmation before
        // quitting.
        if (CrSettings.EnableStandaloneBuild)
        {
            closeButton.Text = Localization.GetText("Loc_ettingsP_exitButton");
            closeButton.SetValueChangedDelegate(OnExit);
        }
        else
        {
            closeButton.SetValueChangedDelegate(OnClose);
        }

        closeSmallButton.SetValueChangedDelegate(OnClose);
        aboutButton.SetValueChangedDelegate(OnAboutButton);
        movieButton.SetValueChangedDelegate(OnMovieButton);
        twitterButton.SetValueChangedDelegate(OnTwitterButton);

        // Mode switch and restart appear only when set SC0008 is collected and quest CHQ0008 is
        // completed, and only on the map or hallway scenes; in every other case both buttons are
        // hidden.
        if (Game.GetPlayerStoryCollectionManager().IsCollectedSet("SC0008") && Game.GetQuestManager().IsCompleted("CHQ0008"))
        {
            if (SceneUtils.IsMap() || SceneUtils.IsHallway())
            {
                switchModeButton.gameObject.SetActive(true);
                restartButton.gameObject.SetActive(true);

                switchModeButton.EnableButton();
                switchModeButton.SetValueChangedDelegate(OnSwitchModeButton);

                // Restart stays usable while the key is missing or 0; confirming a restart stores
                // 1, which disables it from then on.
                if (!SaveManager.HasKey(RESTART_ALLREADY_USED) || SaveManager.GetInt(RESTART_ALLREADY_USED) == 0)
                {
                    restartButton.EnableButton();
                    restartButton.SetValueChangedDelegate(OnRestartButton);
                }
                else
                {
                    restartButton.DisableButton();
                }
            }
            else
            {
                //Not in map
                switchModeButton.gameObject.SetActive(false);
                restartButton.gameObject.SetActive(false);
            }
        }
        else
        {
            //Not collected / not completed - no access
            switchModeButton.gameObject.SetActive(false);
            restartButton.gameObject.SetActive(false);
        }
    }


	/// <summary>
	/// The confirmation dialog's positive action is completeExit; declining leaves the game
	/// running.
	/// </summary>
	private void OnExit(IUIObject btn)
	{
        Texture2D tutorialIcon = Resources.Load<Texture2D>("Textures/tutorial_icon");
        var dialogData = new InfoIconDialogYesNo.Data
        {
            Title = Localization.GetText("Loc_ExitPanel_Title"),
            Message = Localization.GetText("Loc_ExitPanel_Message"),
            PositiveButtonTitle = Localization.GetText("Loc_ExitPanel_okButton"),
            NegativeButtonTitle = Localization.GetText("Loc_ExitPanel_closeButton"),
            PositiveAction = completeExit,
            Icon = tutorialIcon
        };
        InfoIconDialogYesNo.Create(dialogData);
    }

    private void completeExit()
    {
        // Saves before quitting so that progress is not lost.
        Game.Save();
        Application.Quit();
    }

	private void OnFullScreen(IUIObject btn)
	{
		// Toggles the stored value between 0 and 1. A stored 0 gives 1, meaning windowed; a stored
		// 1 gives 0, meaning full screen at the current desktop resolution.
		int num = 1 - SaveManager.GetInt("FULL_SCREEN_KEY");
		if (num == 1)
		{
			// With a desktop height of 1080 the window is 1024x768; with a height of 768 it is
			// 800x600.
			if (Screen.currentResolution.height > 800)
			{
				Screen.SetResolution(1024, 768, false);
			}
			else
			{
				Screen.SetResolution(800, 600, false);
			}
		}
		else
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}

		SaveManager.SetInt("FULL_SCREEN_KEY", num);
        // Updates the icon to the same index convention that CorInit uses.
        fullScreenContainer.gameObject.GetComponent<SpriteBase>().SetTex(Resources.Load("Textures/Settings/" + num) as Texture2D);
    }

	private void OnSoundSlider(IUIObject s)
	{
		// Clamping keeps the volume within 0..1 whatever value the slider reports.
		SoundManager.GetSingleton().SetVolume(Mathf.Clamp01(this.soundsSlider.Value));
	}

	private void OnMusicSlider(IUIObject s)
	{
		MusicManager.GetSingleton().SetVolume(Mathf.Clamp01(musicSlider.Value));
	}

	private void OnAboutButton(IUIObject btn)
	{
		  // The credits panel is created in Hide's callback, after the window is unregistered but
		  // before this object is destroyed.
		  this.Hide(delegate(object t)
		    {
			    CreditsPanel.Create();
		    });
	}

	private void OnClose(IUIObject btn)
	{
        Game.Save();
		this.Hide(null);
	}

	private void OnMovieButton(IUIObject btn)
	{
		this.Hide(delegate(object t)
		{
			MoviePanel.Create();
        });
	}

    /// <summary>
    /// Opens a confirmation first; only the positive action restarts the story.
    /// </summary>
    private void OnRestartButton(IUIObject btn)
    {
        Action<object> confirmAction = delegate (object t)
        {
            // The flag is stored before anything is reset, so the restart counts as used even if a
            // later step fails.
            SaveManager.SetInt(RESTART_ALLREADY_USED, 1);

            Debug.Log("1");
            Game.GetQuestManager().ResetStoryQuests();
            Debug.Log("2");
            Game.GetGameState().SetChapter(1); 
            Debug.Log("3");
            Game.GetPlayerStoryCollectionManager().RemoveAll();
            Debug.Log("4");

            // Nightmare mode falls back to normal, and not-started quests run only after the panel
            // finishes hiding.
            Hide(delegate(object s)
            {
                if (Game.GetGameState().GetGameMode() == GameMode.nightmare)
                {
                    Game.GetGameState().SetGameMode(GameMode.normal);
                }

                Game.GetQuestManager().RunNotStartedQuests();
            });
        };

        var dialogData = new ConfirmDialog.InitData
        {
            DialogTitle = Localization.GetText("restart_story_confirm_dlg_title"),
            DialogText = Localization.GetText("restart_story_confirm_dlg_text"),
            DialogImage = null,
            DialogType = ConfirmDialog.DialogType.Apply,
            PositiveAction = confirmAction,
            NegativeAction = null
        };
        
        ConfirmDialog.ShowDialog(dialogData, new Vector3(0, 120, -250));
    }

    private void OnSwitchModeButton(IUIObject btn)
    {
        Debug.Log("ON SWITCH");
        // Normal becomes nightmare; any other mode becomes normal. The panel then closes.
        if (Game.GetGameState().GetGameMode() == GameMode.normal)
        {
            Game.GetGameState().SetGameMode(GameMode.nightmare);
        }
        else
        {
            Game.GetGameState().SetGameMode(GameMode.normal);
        }

        Hide(null);
    }

    private void OnFacebookButton(IUIObject btn)
    {
        // Opens the page only when the internet is reachable; otherwise the HUD shows its
        // connection error.
        if (XCODE.GetSingleton().IsInternetReachable())
        {
            Application.OpenURL("https://www.facebook.com/games/example_game/?fbs=-1&preview=1&locale=en_US");
        }
        else
        {
            HUDPanel.GetSingleton().ShowInternetConnectionError();            
        }
    }

    private void OnTwitterButton(IUIObject btn)
    {
        // Uses the same reachability check and error path as the Facebook button.
        if (XCODE.GetSingleton().IsInternetReachable())
        {
            Application.OpenURL("https://www.facebook.com/games/example_game/?fbs=-1&preview=1&locale=en_US");
        }
        else
        {
            HUDPanel.GetSingleton().ShowInternetConnectionError();
        }
    }

	public void Show(Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);        
        // The dimming sits one unit further along z than the panel.
        dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1f));

		// completeAction is optional and runs from the transition callback, not immediately.
		this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			if (completeAction != null)
			{
				completeAction();
			}
		});

		if (SoundManager.GetSingleton() != null)
		{
			SoundManager.GetSingleton().PlayPanelAppear();
		}

		this.Panel().BringInForward();
	}

	public void Hide(Action<object> completeAction)
	{
		// Inside the callback the steps run in this order: unregister the window, remove the
		// dimming, run the caller's action, then destroy the panel.
		this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
			if (completeAction != null)
			{
				completeAction(null);
			}
            Destroy(gameObject);
        });

		if (SoundManager.GetSingleton() != null)
		{
			SoundManager.GetSingleton().PlayPanelDisappear();
		}

		this.Panel().DismissForward();
	}

    public static void Create()
    {
        // The panel is placed at 0,120,-230; Init must run before Show so the controls are wired
        // before they appear.
        GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetSettingsPanelPrefab(), 0F, 120F, -230F);
        obj.GetComponent<SettingsPanel>().Init(null);
        obj.GetComponent<SettingsPanel>().Show(null);
    }

    void OnDestroy()
    {
        dark = null;

        soundsSlider = null;
        musicSlider = null;
        closeButton = null;
        closeSmallButton = null;
        aboutButton = null;
        movieButton = null;

        // Releases the prefab that Create loaded through PrefabsHolder.
        PrefabsHolder.UnloadSettingsPanelPrefab();
    }
}
