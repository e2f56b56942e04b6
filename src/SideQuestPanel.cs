/*
 * Tab panel that lists the running side quests and shows details for the selected one. Update
 * calls Init every frame until the panel is marked initialized. Init adds a row per quest,
 * attaching a SideQuestListItem that carries the quest, registers the selection delegate and
 * selects the first row. Both the first-row setup and selection changes fill the name,
 * description, texture and hint from the quest's journal entry, and the texture is scaled down for
 * find-collection-element quests.
 */
using UnityEngine;
using Veltafen.Quests;
using Veltafen.DataResources;
using System.Collections.Generic;

[AddComponentMenu("Quests/Side Quests Panel")]
public class SideQuestPanel : Singleton<SideQuestPanel>, ITabPanel<SideQuestPanel.Data>
{
    public class Data
    {
        public List<Quest> Quests { get; set; }

        /// <summary>
        /// A null quest list counts as 0, so Init treats it the same as an empty list.
        /// </summary>
        public int GetTotalCount()
        {
            int res = 0;
            if (Quests != null)
            {
                res = Quests.Count;
            }
            return res;
        }
    }
    private bool initialized = false;


    public GameObject listItem;
    public UIScrollList list;
    public SpriteText detailQuestName;
    public UIListItemContainer detailQuestDescription;
    public SpriteBase detailTexture;
    [SerializeField] private SpriteText questHint;


    #region ITabPanel implementation

    void OnEnable()
    {

    }

    void Update()
    {
        if (!IsInitialized())
        {
            // With no running side quests, Init resets the panel and returns without setting
            // initialized, so this runs again on the next frame.
            Init(new Data() { Quests = Game.GetQuestManager().GetRunningSideQuests() });
        }
    }

    public void Init(Data data)
    {
        if (data.GetTotalCount() == 0)
        {
            ResetPanel();
            return;
        }

        foreach (Quest q in data.Quests)
        {
			if(q.GetQuestType() == QuestType.manual)
			{
				Debug.Log("here is manual quest: " + q.GetQuestType());
			}
            var go = list.CreateItem(listItem) as IUIListObject;
            // The row component is added at runtime, which is how UpdateDetailViewWithListItem and
            // OnSelectionChanged get the quest back from a list item.
            go.gameObject.AddComponent<SideQuestListItem>().Init(new SideQuestListItem.Data() { Quest = q });
        }
        list.ScrollToItem(1, 1f);
        list.SetValueChangedDelegate(OnSelectionChanged);
        questHint.Text = string.Empty;
        // Set before the first row is selected, so a selection delegate triggered from here sees
        // the panel as initialized.
        initialized = true;
        // Selects the first row and fills the detail view from it, so the panel never opens with
        // an empty detail.
        if (list.Count > 0)
        {
            list.SetSelectedItem(0);
            UpdateDetailViewWithListItem(list.GetItem(0));
            list.ScrollToItem(list.GetItem(0), 1f);
        }
    }

    public bool IsInitialized()
    {
        return initialized;
    }

    public void ResetPanel()
    {
        list.ClearList(true);
        ObjectUtils.SetEmptySpriteTexts(detailQuestName);
        detailQuestDescription.Text = string.Empty;
        detailTexture.SetTex(TexturesHolder.GetTransparentTexture());
    }

    void UpdateDetailViewWithListItem(IUIListObject listItem)
    {
        // The journal entry is fetched by the id of the quest data's journal entry, so the text
        // comes from the quest info resources.
        SideQuestListItem.Data data = listItem.gameObject.GetComponent<SideQuestListItem>().GetData();
        JournalEntryData journalData = Res.GetQuestInfoResourceManager().GetJournalEntry(data.Quest.GetData().GetJournalEntry().GetId());
        detailQuestName.Text = journalData.GetName();
        detailQuestDescription.Text = journalData.GetText();
        Debug.Log("set quest texture");
        detailTexture.SetTex(journalData.GetTexture());

        if (data.Quest.GetData().GetQuestType() == QuestType.side_find_collection_element)
        {
            // Find-collection-element textures are drawn at 0.7 scale; every other type is reset
            // to full scale, so a reused texture never keeps an old scale.
            detailTexture.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
        else
        {
            detailTexture.transform.localScale = Vector3.one;
        }

        questHint.Text = data.Quest.GetData().GetHint();
    }

    /// <summary>
    /// Does the same detail update as UpdateDetailViewWithListItem, for the selected row; when no
    /// row is selected, the detail stays as it was.
    /// </summary>
    void OnSelectionChanged(IUIObject btn)
    {
        if (list.SelectedItem != null)
        {
            SideQuestListItem.Data data = list.SelectedItem.gameObject.GetComponent<SideQuestListItem>().GetData();
            JournalEntryData journalData = Res.GetQuestInfoResourceManager().GetJournalEntry(data.Quest.GetData().GetJournalEntry().GetId());
            detailQuestName.Text = journalData.GetName();
            detailQuestDescription.Text = journalData.GetText();
            detailTexture.SetTex(journalData.GetTexture());

            if (data.Quest.GetData().GetQuestType() == QuestType.side_find_collection_element)
            {
                detailTexture.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            else
            {
                detailTexture.transform.localScale = Vector3.one;
            }
            questHint.Text = data.Quest.GetData().GetHint();
        }
    }

    #endregion

    /// <summary>
    /// Drops references to the prefab and the scene objects when the panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("OnDestroy SideQuestPanel");
        listItem = null;//.prefab

        list = null;

        detailQuestName = null;//. scene
        detailQuestDescription = null;//. scene
        detailTexture = null;//. scene
        questHint = null;
    }
}
