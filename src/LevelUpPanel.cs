/*
 * Announces a player level-up. Init fills three labels from localized templates using the current
 * level and the configured health and gold rewards. Show registers the window, adds a dark
 * backdrop and plays the level-up sound along with the bring-in transition. Closing and telling
 * both hide the panel first and then, if the tutorial is at step ms_108, notify the manual
 * manager; telling also posts a level message through the two social managers. The window entry is
 * removed in Hide, and again in OnDisable if it is still present.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

[RequireComponent(typeof (UIPanel))]
[AddComponentMenu("Game/Panels/Level Up Panel")]
public class LevelUpPanel : MonoBehaviour, IPanel, IHudPanel<object>
{
    public const string PANEL_NAME = "LEVEL_UP_PANEL";
    public SpriteText levelText;
    public SpriteText healthText;
    public SpriteText goldText;
    public UIButton tellButton;
    public UIButton closeButton;
    private bool rewardReceived;
    private DarkTextureManager dark = new DarkTextureManager();

    public void Init(object initData)
    {
        int level = Game.GetPlayerStats().GetLevel();
        // Each template gets one placeholder substituted: for level 2, every %level% in the
        // localized text becomes 2.
        string text = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("LU_YetAlive"), "%level%", level.ToString());
        string str3 = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("LU_HealthReward"), "%count%", Settings.HealthAdditionForLevel.ToString());
        string str4 = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("LU_GoldReward"), "%count%", Settings.GoldForLevel.ToString());
        this.levelText.Text = text;
        this.healthText.Text = str3;
        this.goldText.Text = str4;
        // With network features off, the tell button is wired to the close handler and no message
        // is posted.
        if (CrSettings.EnableNetworkFeature)
        {
            this.tellButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnTell));
        }
        else
        {
            this.tellButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
        }
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
    }

    private void PlayerReward()
    {
        Debug.Log("PlayerReward");
        this.rewardReceived = true;
        Game.GetPlayerStats().AddMaxHeathAddition(Settings.HealthAdditionForLevel);
        Game.GetPlayerStats().AddHealth(Math.Abs(GamePlay.GetMaxHealth() - Game.GetPlayerStats().GetHealth()));
        Game.GetPlayerStats().AddGold(Settings.GoldForLevel, true);
        Game.Save();
        if (Singleton<StatsManager>.GetSingleton(false) != null)
        {
            Singleton<StatsManager>.GetSingleton(false).SendNewLevel();
        }
    }

    private void OnClose(IUIObject btn)
    {
        this.Hide(delegate (object t)
        {
            // A string comparison: only this one tutorial step gets the level-2 hook, and only
            // after the panel is gone.
            if (Game.GetManualManager().GetCurrentStep() == "ms_108")
            {
                Game.GetManualManager().player_get_level_2_when_ms_108();
            }
        });
    }

    private void OnDestroy()
    {
        this.levelText = null;
        this.healthText = null;
        this.goldText = null;
        this.tellButton = null;
        this.closeButton = null;
        this.dark = null;
        PrefabsHolder.UnloadLevelUpPanelPrefab();
    }

    private void OnDisable()
    {
        // Hide's callback has already removed the entry on the normal path, so this check prevents
        // a second removal. It also clears the entry when the object is disabled or destroyed
        // without going through Hide.
        if (Game.GetWindowState().ExistWindow("LEVEL_UP_PANEL"))
        {
            Game.GetWindowState().RemoveWindow("LEVEL_UP_PANEL");
        }
    }

    private void OnTell(IUIObject btn)
    {
        this.Hide(delegate (object t)
        {
            if (Game.GetManualManager().GetCurrentStep() == "ms_108")
            {
                Game.GetManualManager().player_get_level_2_when_ms_108();
            }
            // The level is read again here rather than kept from Init. The same text goes to both
            // social managers, the first call tagged LEVEL_UP.
            string str = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("new_level_message"), "%level%", Game.GetPlayerStats().GetLevel().ToString());
            Singleton<FacebookController>.GetSingleton(false).PostMessageWithKey(str, "LEVEL_UP");
            Debug.Log("LevelUpPanel : OnTell : msg :" + str);
            Singleton<FacebookSceneManager>.GetSingleton(false).PostMessage(str);
        });
    }

    public void Hide(Action<object> completeAction)
    {
        this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
        {
            Game.GetWindowState().RemoveWindow("LEVEL_UP_PANEL");
            this.dark.Destroy();
            if (completeAction != null)
            {
                completeAction(null);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        });
        // The transition is started by name, so this string must match a transition defined on the
        // panel's UIPanel, just as "Bring In Forward" does in Show.
        this.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        Debug.Log("LEVEL UP HIDE");
    }

    public static void Create()
    {
        // The prefab is instantiated directly at a fixed position with no rotation.
        GameObject obj2 = UnityEngine.Object.Instantiate(PrefabsHolder.GetLevelUpPanelPrefab(), new Vector3(0f, 120f, -30f), Quaternion.identity) as GameObject;
        obj2.GetComponent<LevelUpPanel>().Init(null);
        obj2.GetComponent<LevelUpPanel>().Show(null);
    }

    public void Show(Action completeAction)
    {
        Debug.Log("LEVEL UP SHOW");
        Game.GetWindowState().AddWindow("LEVEL_UP_PANEL");
        // The backdrop sits at the panel's z plus one.
        this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
        this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayLevelUp();
        }
        this.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }
}
