/*
 * Journal window driven by the panel's enter and dismiss transitions. Show registers the window,
 * adds a darkening backdrop and plays a sound. Once its transition completes, it marks the journal
 * visible, notifies the story panel and selects the story tab. Hide reverses this after its own
 * transition and then destroys the whole object, so the journal does not outlive being hidden.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;


[AddComponentMenu("Game/Journal/Journal Panel")]
public class Journal : Singleton<Journal>
{
	public const string PANEL_NAME = "JOURNAL_PANEL";

	public UIButton closeButton;

	private bool visible = false;
	public StoryPanel storyPanel;
	
	[SerializeField]
	private UIPanelTab storyTab, questTab, miniStoryTab;

	private DarkTextureManager dark = new DarkTextureManager();
	
	public bool IsVisible()
	{
		return visible;	
	}
	
	/// <summary>
	/// Needs to run before the close button can hide the journal; the button calls Hide without a
	/// completion action.
	/// </summary>
	public void Init()
	{
		// INIT INPUT

		closeButton.SetValueChangedDelegate((btn) =>
		{
			Hide( null );

		});

		
	}
	
	public void Show(Action completeAction)
	{
        Game.GetWindowState().AddWindow(PANEL_NAME);
        
		GetComponent<UIPanel>().AddTempTransitionDelegate(( p, t ) =>
		{
			if ( completeAction != null )
				completeAction();

			visible = true;
			
			
			
			storyPanel.gameObject.SendMessage("JournalWasShown", SendMessageOptions.DontRequireReceiver );
			
            storyTab.Value = true;
            

		});
		
		// Created before the transition starts and destroyed only in Hide's completion callback.
		dark.Create(new Vector3(0, 0, -29));
		
		if (Singleton<SoundManager>.GetSingleton(false))
		{
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        }
		
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	public void Hide(Action completeAction)
	{
		GetComponent<UIPanel>().AddTempTransitionDelegate(( p, t ) =>
		{
		    Game.GetWindowState().RemoveWindow(PANEL_NAME);
			if ( completeAction != null )
				completeAction();
			
			dark.Destroy();

			visible = false;
			
			// Unload runs before the object is destroyed, and OnDestroy then also unloads the
			// journal prefab.
			MemoryManager.GetSingleton(false).Unload();
			Destroy( gameObject );
		});
		
		if (Singleton<SoundManager>.GetSingleton(false))
		{ 
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();            
        }
		
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

    void OnDestroy()
    {
        Debug.Log("OnDestroy Journal");
        closeButton = null;
        dark = null;
        storyPanel = null;
        storyTab = null;
        questTab = null;
        miniStoryTab = null;
        PrefabsHolder.UnloadJournalPanelPrefab();
    }
}
