/*
 * Story journal page viewer. On the first Update it loads the story entries from the quest
 * manager, wires the four navigation buttons and shows the last entry. Each page is one entry:
 * LoadCurrent fills the name, description and icon. For entries tied to a quest with a
 * player-level condition, it also sets a level hint and a completed stamp. The Load methods move
 * currentPage and clamp it to the list range before redrawing.
 */
using Veltafen.DataResources;
using Veltafen.Quests;
using System.Collections.Generic;
using UnityEngine;

using Veltafen.Quests;

[AddComponentMenu("Journal/Story Panel")]
public class StoryPanel : Singleton<StoryPanel>, IPageablePanel, ITabPanel<List<JournalEntryData>>
{
	private bool initialized = false;
    int currentPage = 0;

    public SpriteText entryName;
	public SpriteText levelText;
	public UIButton finishedStamp;
	public SpriteText hintText;
	public UIListItemContainer entryDescription; 

    public SpriteBase icon;

    public UIButton nextButton;
    public UIButton prevButton;
    public UIButton toEndButton;
    public UIButton toStartButton;

    private List<JournalEntryData> dataList;

	private void Update()
	{
		if ( !IsInitialized() )
		{
			// Runs until Init sets initialized at its end; after that the entries are never
			// reloaded here.
			Init( Res.GetQuestManager().GetStoryJournal() );
		}
	}

	public void JournalWasShown()
	{
	}

    public void Init( List<JournalEntryData> data)
    {
        dataList = data;

        ResetPanel();

        nextButton.SetValueChangedDelegate(( btn ) =>
        {
            LoadNext();
        });
        prevButton.SetValueChangedDelegate(( btn ) =>
        {
            LoadPrev();
        });
        toEndButton.SetValueChangedDelegate(( btn ) =>
        {
            LoadLast();
        });
        toStartButton.SetValueChangedDelegate(( btn ) =>
        {
            LoadFirst();
        });
      
        // Opens on the newest entry; with an empty list, currentPage becomes -1, LoadCurrent draws
        // nothing and the cleared panel stays.
        LoadLast();
        
        initialized = true;
    }

    public bool IsInitialized()
    {
        return initialized;
    }

    public void ResetPanel()
    {
		ObjectUtils.SetEmptySpriteTexts( new SpriteText[]{ entryName } );
        ObjectUtils.SetNullButtons(new UIButton[]{ nextButton, prevButton, toEndButton, toStartButton});
        icon.SetTex(TexturesHolder.GetTransparentTexture());
		entryDescription.Text = string.Empty;
		
		// The stamp's shown state is driven only by the alpha of its material colour: 0 here, and
		// 1 only for a completed quest with a level condition.
		finishedStamp.renderer.material.SetColor(("_Color"), new  Color(150, 150, 150, 0));
	
		
    }

    public void LoadCurrent()
    {
        if (GetPageCount() > 0)
        {
			entryName.Text = dataList[currentPage].GetName();
			entryDescription.Text = dataList[currentPage].GetText();
            
			// Entries without a texture path get the transparent texture, so the previous entry's
			// icon is not left on screen.
			if( !string.IsNullOrEmpty(( dataList[currentPage].GetTexturePath())))
			{
			icon.SetTex(dataList[currentPage].GetTexture());
			}
			else
			{
				icon.SetTex(TexturesHolder.GetTransparentTexture());
			}
			
			
			levelText.Text = string.Empty;
			hintText.Text = string.Empty;
			finishedStamp.renderer.material.SetColor(("_Color"), new  Color(0.58f, 0.58f, 0.58f, 0f));
			Quest quest = Res.GetQuestManager().GetQuestForJournalRecord(dataList[currentPage].GetId());
			// The hint and stamp are updated only when the quest has a player-level condition.
			// Otherwise they stay cleared.
			if(quest != null && quest.GetCompleteManager().GetConditionOfType(ConditionType.player_level_ge) != null){
				// Replaces %level% in the localized hint with the required level, so a level 5
				// condition puts 5 in that place.
				string text = Localization.GetText("Loc_Journal_hint").ReplaceVar("%level%", ((PlayerLevelGECondition)quest.GetCompleteManager().GetConditionOfType(ConditionType.player_level_ge)).GetLevel().ToString());
				hintText.Text = text;
				if(quest.GetState().GetStatus() == QuestStatus.completed){
					finishedStamp.renderer.material.SetColor(("_Color"), new  Color(0.58f, 0.58f, 0.58f, 1f));
				}
				else{
					finishedStamp.renderer.material.SetColor(("_Color"), new  Color(0.58f, 0.58f, 0.58f, 0f));
				}
			}
			
			if(quest != null){
				int maxPoints = quest.GetMaxCounter();
                int counter = quest.GetState().GetCounter();
			}
				
			
			
		}
    }

    public void LoadNext()
    {
        currentPage++;
        // With 4 entries, next from index 3 goes to 4 and is clamped back to 3.
        if (currentPage >= GetPageCount())
            currentPage = GetPageCount() - 1;

        LoadCurrent();
    }

    public void LoadPrev()
    {
        currentPage--;
        // Clamped at 0; with an empty list this also turns -1 into 0, and LoadCurrent still draws
        // nothing.
        if (currentPage < 0)
            currentPage = 0;

        LoadCurrent();
    }

    public void LoadFirst()
    {
        currentPage = 0;

        LoadCurrent();
    }

    public void LoadLast()
    {
        currentPage = GetPageCount() - 1;

        LoadCurrent();
    }

    public int GetPageCount()
    {
        return dataList.Count;
    }
	
     void OnDestroy()
     {
         Debug.Log("OnDestroy StoryPanel");
         entryName = null;
         levelText = null;
         hintText = null;
         entryDescription = null;
         icon = null;
         nextButton = null;
         prevButton = null;
         toEndButton = null;
         toStartButton = null;
         dataList = null;
     }
}
