/*
 * Shows the reward panel for a quest whose objective is a story collection element, and runs the
 * quest's actions when the player takes it. Init checks for an objective of type
 * story_collection_element with existing element data. Only then does it fill the text and icon
 * and wire both buttons to OnTake. OnTake executes the actions and hides the panel; after the hide
 * it starts pending quests and opens FullStoryCollectionPanel if the current chapter's collection
 * is full. OnDestroy drops references and unloads the prefab through PrefabsHolder.
 */
using Veltafen.DataResources;
using Veltafen.Quests;
using System;
using UnityEngine;
[AddComponentMenu("Quests/Objective Panel")]
[RequireComponent(typeof(UIPanel))]
public class ObjectivePanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<Quest>
{
    /// <summary>
    /// Show and Hide pass the literal "OBJECTIVE_PANEL", which must stay equal to this key.
    /// </summary>
    public const string PANEL_NAME = "OBJECTIVE_PANEL";
    public ObjectivePanel.Controls controls;
    private DarkTextureManager dark = new DarkTextureManager();

    [Serializable]
    public class Controls : BaseViewControls<Quest>
    {
        public SpriteText objectiveDescription;
        public SpriteBase objectiveIcon;
        public UIButton takeButton;
        public UIButton closeButton;

        public Controls()
        {
        }

        /// <summary>
        /// A failed check only logs an error; the buttons then get no handler, so they do not close
        /// the panel.
        /// </summary>
        public override void Init(Quest data, IGameObject parent)
        {
            base.Init(data, parent);
            Objective objective = data.GetData().GetObjective();
            if (objective != null)
            {
                Objective objective2 = objective;
                if (objective2 != null)
                {
                    if (objective2.GetData().GetObjectiveType() != ObjectiveType.story_collection_element)
                    {
                        UnityEngine.Debug.LogError("Objective type for quest: " + data.GetData().GetId() + " not equals story_collection_element ");
                    }
                    else
                    {
                        string elementId = objective2.GetData().GetElementId();
                        StoryCollectionElementData element = Res.GetStoryCollectionManager().GetElement(elementId);
                        if (element != null)
                        {
                            // The objective's reward text has %element% replaced by the element's
                            // name.
                            string text = TextUtils.ReplaceVar(objective2.GetData().GetRewardText(), "%element%", element.GetName());
                            this.objectiveDescription.Text = text;
                            this.objectiveIcon.SetTex(objective2.GetData().GetTexture());
                            this.takeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnTake));
                            // Close shares OnTake, so closing also executes the quest actions.
                            this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnTake));
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("Story collection element data for objective of quest: " + data.GetData().GetId() + " is null ");
                        }
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("NamedTexture dont cast to Objective!");
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Objective for quest: " + data.GetData().GetId() + " is null ");
            }
        }
        
        public override void Reset()
        {
        }
        
        private void OnTake(IUIObject btn)
        {
            UnityEngine.Debug.Log("ObjectivePanel OnTake()");
            ObjectiveData data = this.data.GetData().GetObjective().GetData();
            UnityEngine.Debug.Log("ObjectiveData " + data.GetElementId() + " " + data.GetName() + " " + data.GetId());
            // Actions run only for a story_collection_element objective, while hiding happens for
            // any type.
            if (data.GetObjectiveType() == ObjectiveType.story_collection_element)
            {
                this.data.GetActionsManager().ExecAll();
                UnityEngine.Debug.Log("after ExecAll()");
            }
            ObjectivePanel panel = this.parent.GetGameObject().GetComponent<ObjectivePanel>();
            // The remaining steps wait for the dismiss transition, after this panel is
            // unregistered and its darkening layer destroyed.
            panel.Hide(delegate(object t)
            {
                // Pending quests start before the fullness check and before any full collection
                // panel appears.
                Game.GetQuestManager().RunNotStartedQuests();
                UnityEngine.Debug.Log("after RunNotStartedQuests()");
                // The collection is chosen by the current chapter from game state, not by the
                // quest.
                StoryCollectionData collectionForChapter = Res.GetStoryCollectionManager().GetCollectionForChapter(Game.GetGameState().GetChapter());
                UnityEngine.Debug.Log(collectionForChapter.GetName());
                // Only a full collection opens FullStoryCollectionPanel, whose ok button then
                // opens StoryCollectionPanel.
                if (Game.GetPlayerStoryCollectionManager().IsFullCollection(collectionForChapter.GetId()))
                {
                    FullStoryCollectionPanel.Create(collectionForChapter);
                }
            });
        }
    }

    public void Init(Quest initData)
    {
        this.controls.Init(initData, this);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow("OBJECTIVE_PANEL");
        // The darkening layer sits one unit further along z than the panel.
        this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }
        base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            Game.GetWindowState().RemoveWindow("OBJECTIVE_PANEL");
            this.dark.Destroy();
            if (completeAction != null)
            {
                completeAction(null);
            }
            // Destroying the GameObject triggers OnDestroy below.
            MonoBehaviour.Destroy(base.gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayQuestFinish();
        }
        base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public GameObject GetGameObject()
    {
        return base.gameObject;
    }

    public static void Create(Quest quest)
    {
        // Spawned at (0, 120, -45); Init runs before Show.
        GameObject panelObject = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetObjectivePanelPrefab(), new Vector3(0f, 120f, -45f), Quaternion.identity);
        panelObject.GetComponent<ObjectivePanel>().Init(quest);
        panelObject.GetComponent<ObjectivePanel>().Show(null);
    }

    /// <summary>
    /// Runs when Hide destroys the GameObject: clears the control references and the darkening
    /// manager, then unloads the panel prefab held by PrefabsHolder.
    /// </summary>
    private void OnDestroy()
    {
        this.dark = null;
        this.controls.objectiveDescription = null;
        this.controls.objectiveIcon = null;
        this.controls.takeButton = null;
        this.controls.closeButton = null;
        this.controls = null;
        PrefabsHolder.UnloadObjectivePanelPrefab();
    }
}
