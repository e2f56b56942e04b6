/*
 * Shows a modal reward panel for a helped patient. Show draws a darkening layer and registers
 * PANEL_NAME in the window state, which PatientPlanIcon checks before opening another panel.
 * Controls.Init rolls experience and silver independently against configured percentages, then
 * shows the amounts and any bonus modifier. The take button grants the rolled rewards once,
 * updates counters, quests and the patient list, then calls Hide. After the dismiss transition,
 * Hide unregisters the window, removes the darkening and destroys the panel.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Класс реализующий панель вознаграждения пациента.
/// </summary>
[AddComponentMenu("Npc/Patient Reward Panel")]
[RequireComponent(typeof(UIPanel))]
public class PatientRewardPanel : Singleton<PatientRewardPanel>, IPanel, IGameObject, IHudPanel<PatientRewardPanel.InitData>
{
    /// <summary>
    /// Имя панели.
    /// </summary>
    public const string PANEL_NAME = "PATIENT_REWARD_PANEL";
    /// <summary>
    /// Контроллы.
    /// </summary>
    public Controls controls;
    /// <summary>
    /// Данные для инициализации.
    /// </summary>
    private InitData initData;
    /// <summary>
    /// Затемнение.
    /// </summary>
    private DarkTextureManager dark = new DarkTextureManager();

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name='initData'>
    /// Данные для инициализации.
    /// </param>
    public void Init(InitData initData) 
    {
        // Init must run before Show; the controls receive this panel as parent so the take button
        // can hide it.
        this.initData = initData;
        controls.Init(initData, this);
    }
    
    /// <summary>
    /// Отображение панели.
    /// </summary>
    /// <param name='completeAction'></param>
    public void Show(Action completeAction) 
    {
        // The darkening sits at z -34, just behind the z -35 where PatientPlanIcon spawns this
        // panel.
        dark.Create(new Vector3(0, 0, -34f));
        // Registered at once, not after the transition, so window checks already see the panel
        // while it animates in.
        Game.GetWindowState().AddWindow(PANEL_NAME);
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null) completeAction();
        });
        if ((bool)Singleton<SoundManager>.GetSingleton())
        {
            Singleton<SoundManager>.GetSingleton().PlayWindowAppear();
        }
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }
    
    /// <summary>
    /// Скрытие панели.
    /// </summary>
    public void Hide(Action<object> completeAction) 
    {
        // All cleanup waits for the dismiss transition to finish, so the window stays registered
        // until then.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if (completeAction != null) completeAction(null);
            Destroy(gameObject);
        });
        if ((bool)Singleton<SoundManager>.GetSingleton())
        {
            // Hiding plays the quest-finish sound, only if a SoundManager exists.
            Singleton<SoundManager>.GetSingleton().PlayQuestFinish();
        }
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    private void OnDestroy()
    {
        // Drops the control references before clearing controls itself, then calls the holder's
        // unload for this panel's prefab.
        controls.rewardText = null;
        controls.expCountText = null;
        controls.silverCountText = null;
        controls.takeButton = null;
        controls.expModText = null;
        controls.silverModText = null;
        controls.silverIcon = null;
        controls.expIcon = null;
        controls = null;
        dark = null;
        
        PrefabsHolder.UnloadPatientRewardPanelPrefab();
    }
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Контроллы.
    /// </summary>
    [Serializable]
    public class Controls : BaseViewControls<InitData>
    {
        /// <summary>
        /// Текст вознаграждения.
        /// </summary>
        public SpriteText rewardText;
        /// <summary>
        /// Текст кол-ва опыта.
        /// </summary>
        public SpriteText expCountText;
        /// <summary>
        /// Текст кол-ва серебра.
        /// </summary>
        public SpriteText silverCountText;
        /// <summary>
        /// Кнопка получения.
        /// </summary>
        public UIButton takeButton;
        /// <summary>
        /// Текст модификатора опыта.
        /// </summary>
        public SpriteText expModText;
        /// <summary>
        /// Текст модификатора серебра.
        /// </summary>
        public SpriteText silverModText; 
        
        /// <summary>
        /// Иконка серебра.
        /// </summary>
        public SpriteBase silverIcon;
        /// <summary>
        /// Иконка опыта.
        /// </summary>
        public SpriteBase expIcon;
        
        /// <summary>
        /// Кол-во опыта.
        /// </summary>
        private int cExp;
        /// <summary>
        /// Кол-во серебра.
        /// </summary>
        private int cSilver;
        
        /// <summary>
        /// Получает ли игрок опыт?
        /// </summary>
        private bool hasExp;
        /// <summary>
        /// Получает ли игрок серебро?
        /// </summary>
        private bool hasSilver;
        /// <summary>
        /// Вознаграждение уже получено?
        /// </summary>
        private bool taken;
        
        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name='data'>
        /// Данные для инициализации.
        /// </param>
        /// <param name='parent'>
        /// Родительский элемент.
        /// </param>
        public override void Init(InitData data, IGameObject parent) 
        {
            // OnTake later reads the inherited data and parent members passed here.
            base.Init(data, parent);
            
            rewardText.Text = data.Patient.GetRewardText();
            
            // Configured percentages become fractions; for example, 30 becomes 0.3. Because
            // Random.value never exceeds 1, a value of 100 always passes.
            float expRewardProb = Res.GetNpcResourceManager().GetPatientExpRewardProb()/100f;
            float silverRewardProb = Res.GetNpcResourceManager().GetPatientSilverRewardProb()/100f;
            
            int playerLvl = Game.GetPlayerStats().GetLevel();
            // Both amounts come from the player's level and are computed even when their roll
            // later fails.
            cExp = Res.GetNpcResourceManager().GetPatientExpReward(playerLvl).GetCount();
            cSilver = Res.GetNpcResourceManager().GetPatientSilverReward(playerLvl).GetCount();
            
            // A failed roll leaves hasExp false, blanks the count and shows a transparent icon;
            // silver is rolled the same way, independently.
            if (UnityEngine.Random.value <= expRewardProb) 
            {
                hasExp = true;
                expCountText.Text = cExp.ToString();
                expIcon.SetTex(TexturesHolder.GetExp2Texture());
            }
            else 
            {
                expCountText.Text = string.Empty;
                expIcon.SetTex(TexturesHolder.GetTransparentTexture());
            }
            
            if (UnityEngine.Random.value <= silverRewardProb) 
            {
                hasSilver = true;
                silverCountText.Text = cSilver.ToString();
                silverIcon.SetTex(TexturesHolder.GetSilverTexture());
            }
            else 
            {
                silverCountText.Text = string.Empty;
                silverIcon.SetTex(TexturesHolder.GetTransparentTexture());
            }
            
            // Each modifier is the bonus-adjusted value minus the base amount, computed whether or
            // not that reward was rolled. For example, cExp 100 adjusted to 120 gives +20 in dark
            // green, and 90 gives -10 in red.
            int mod1 = GamePlay.GetExpBonusModifiedValue(cExp) - cExp;
            int mod2 = GamePlay.GetSilverBonusModifiedValue(cSilver) - cSilver;
            if (mod1 != 0)
            {          
                expModText.Text = (mod1 > 0 ? "+" : "-") + Math.Abs(mod1);
                if (mod1 > 0)
                    expModText.SetColor(new Color(0.07058824f, 0.22352941f, 0.07058824f, 1));
                else
                    expModText.SetColor(new Color(1.0f, 0.0f, 0.0f, 1));
            }
            else
            {
                expModText.Text = string.Empty;
                // With no modifier text, the count moves down 14 units into the empty space;
                // silver below follows the same rule.
                expCountText.transform.localPosition = 
                    new Vector3(expCountText.transform.localPosition.x, expCountText.transform.localPosition.y - 14,
                    expCountText.transform.localPosition.z);
            }
            
            if (mod2 != 0)
            {
                if (mod2 > 0)
                {
                    silverModText.Text = "+" + Math.Abs(mod2);
                    silverModText.SetColor(new Color(0.07058824f, 0.22352941f, 0.07058824f, 1));
                }
                else
                {
                    silverModText.Text = "-" + Math.Abs(mod2);
                    silverModText.SetColor(new Color(1.0f, 0.0f, 0.0f, 1));
                }
            }
            else
            {
                silverModText.Text = string.Empty;
                silverCountText.transform.localPosition = 
                    new Vector3(silverCountText.transform.localPosition.x, 
                    silverCountText.transform.localPosition.y - 14,
                    silverCountText.transform.localPosition.z);
            }
            
            // The rewards are granted only from this button handler.
            takeButton.SetValueChangedDelegate(OnTake);
        }
        
        /// <summary>
        /// Взять вознаграждение.
        /// </summary>
        /// <param name='btn'>
        /// Кнопка.
        /// </param>
        private void OnTake(IUIObject btn) 
        {        
            // Guards against repeat presses while the panel is still dismissing, so rewards and
            // counters apply once.
            if (taken)
            {
                return;
            }
            taken = true;
            Game.GetGameCountersManager().IncreaseCounter("AC_MEET_N_PATIENTS", 1);
            if ((bool)Singleton<XCODE>.GetSingleton()) 
            {           
                Singleton<XCODE>.GetSingleton().SendPatientHelped(data.Patient.GetId());
            }
            // Only rewards whose roll passed in Init are added.
            if (hasExp)
            {
                Game.GetPlayerStats().AddExp(cExp, true);
            }
            if (hasSilver)
            {
                Game.GetPlayerStats().AddSilver(cSilver, true);
            }
            // The patient is removed by both patient id and room id.
            Singleton<PatientManager>.GetSingleton().RemovePatient(this.data.Patient.GetId(), this.data.RoomId);
            Game.GetGameState().SetLastHelpedPatient(this.data.Patient.GetId());
            Game.GetQuestManager().IncreasePatientCounterOnRunningHelpPatientQuests(this.data.Patient.GetId(), 1);
            Game.GetQuestManager().CompleteQuests(Veltafen.Quests.QuestType.help_patient);
            
            Singleton<MSManager>.GetSingleton().GetMS001().MeetPatientOnStage4();
                
            // The panel is found through the parent's GameObject; Hide destroys it once its
            // transition ends.
            parent.GetGameObject().GetComponent<PatientRewardPanel>().Hide(null);
        }
        
        /// <summary>
        /// Сбросить.
        /// </summary>
        public override void Reset()
        {

        }
    }
    
    /// <summary>
    /// Данные для инициализации.
    /// </summary>
    public class InitData
    {
        /// <summary>
        /// Пациент.
        /// </summary>
        public PatientData Patient { get; set; }

        /// <summary>
        /// Passed with the patient id when the patient is removed after the reward is taken.
        /// </summary>
        public int RoomId { get; set; }
    }
}
