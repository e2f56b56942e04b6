using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// One story set of the Famehall: its pages (a page the player has shows its name), its charge
/// item to own or buy, and, once the set is collected, the button that plays its story.
/// </summary>
[AddComponentMenu("Quests/Story Collection Panel")]
[RequireComponent(typeof(UIPanel))]
public class StoryCollectionPanel : BasePanel<StoryCollectionData>
{
    public const string PANEL_NAME = "STORY_COLLECTION_PANEL";

    [SerializeField] SpriteText nameText;
    [SerializeField] SpriteBase collectionTexture;
    [SerializeField] SpriteText[] elementTexts;
    [SerializeField] StoryCollectionChargeElementView chargeElementView;
    [SerializeField] UIButton playButton;
    [SerializeField] UIButton closeButton;

    public override string GetPanelName()
    {
        return PANEL_NAME;
    }

    /// <summary>
    /// After its charge item is bought: the seal quests it completes end, and the set shows again from the
    /// player's current state.
    /// </summary>
    public void Init(string setId)
    {
        Game.GetQuestManager().CompleteQuests(Veltafen.Quests.QuestType.charge_story_collection);
        Init(Res.GetStoryCollectionManager().GetCollection(setId));
    }

    public override void Init(StoryCollectionData data)
    {
        base.Init(data);
        bool collected = Game.GetPlayerStoryCollectionManager().IsCollectedSet(data.GetId());
        nameText.Text = data.GetName();
        collectionTexture.SetTex(collected ? data.GetStoryPanelCollectionTextures().GetCollectedTexture()
                                           : data.GetStoryPanelCollectionTextures().GetNotCollectedTexture());
        for (int i = 0; i < elementTexts.Length; i++)
        {
            StoryCollectionElementData element = i < data.GetElements().Count ? data.GetElements()[i] : null;
            elementTexts[i].Text = element == null ? string.Empty
                : Game.GetPlayerStoryCollectionManager().HasElement(element.GetId()) ? element.GetName() : "?";
        }
        chargeElementView.Init(data);
        playButton.controlIsEnabled = collected;
        playButton.SetValueChangedDelegate(collected ? (EZValueChangedDelegate)OnPlay : null);
        closeButton.SetValueChangedDelegate(btn => Hide(null));
    }

    private void OnPlay(IUIObject btn)
    {
        string setId = GetPanelData().GetId();
        Hide(t => StoryAnimationPanel.Create(setId, null));
    }

    public static void Create(string setId)
    {
        GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetStoryCollectionPanelPrefab(), 0f, 120f, -40f);
        obj.GetComponent<StoryCollectionPanel>().Init(Res.GetStoryCollectionManager().GetCollection(setId));
        obj.GetComponent<StoryCollectionPanel>().Show(null);
    }
}
