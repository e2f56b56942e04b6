/*
 * Shows a sequence of end-of-story texts one at a time in a panel with a speaker portrait,
 * advancing on each button press and closing after the last one. Create spawns the prefab, calls
 * Init, then Show. Init shows the first text and wires the button to OnNextClose. OnNextClose
 * steps currentTextIndex through Texts and hides the panel with CloseAction once the index passes
 * the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.Data;
using Veltafen.DataResources;

public class EndOfStoryMessagePanel : BasePanel<EndOfStoryMessagePanel.Data>
{	
	
	public class Data
	{
		public List<string> Texts { get; set; }
		public Action<object> CloseAction { get; set; }
		public int SpeecherId { get; set; }
	}
	
	/// <summary>
	/// Index of the text on screen. It starts at zero on a fresh instance and only grows.
	/// </summary>
	private int currentTextIndex;
	
	[SerializeField]
	SpriteText spriteText;
	
	[SerializeField]
	UIButton closeButton;
	
	[SerializeField]
	GameObject speecher1;
	
	[SerializeField]
	GameObject speecher2;
	
	public override string GetPanelName ()
	{	
		return "END_OF_STORY_MESSAGE_PANEL";
	}
	
	public override void Init (Data initData)
	{
		base.Init (initData);
		
		// With a single text the first page is also the last, so the button reads "Ok" at once.
		// Otherwise it shows the localized next label.
		if(currentTextIndex == (initData.Texts.Count - 1) )
		{
			closeButton.Text = "Ok";	
		}
		else
		{
			closeButton.Text = Localization.GetText("tutorial_dialog__next_button");
		}
		
		closeButton.SetValueChangedDelegate( OnNextClose );
		
		spriteText.Text = initData.Texts[0];
		
		// Picks which speaker portrait is visible. Any id other than 1 or 2 is logged and falls
		// back to the first portrait.
		switch(initData.SpeecherId)
		{	
			case 1:					
				speecher1.gameObject.SetActiveRecursively(true);
				speecher2.gameObject.SetActiveRecursively(false);
				break;				
			case 2:				
				speecher1.gameObject.SetActiveRecursively(false);
				speecher2.gameObject.SetActiveRecursively(true);
				break;
			default:
				Debug.LogError("Speecher not setted");
				speecher1.gameObject.SetActiveRecursively(true);
				speecher2.gameObject.SetActiveRecursively(false);
				break;
		}
	}
	
	void OnDisable()
	{
		// Removes this panel from the window registry when it is disabled, if it is still listed
		// there.
		if(Game.GetWindowState().ExistWindow(GetPanelName()))
		{
			Game.GetWindowState().RemoveWindow(GetPanelName());
		}
	}
	
	void OnNextClose(IUIObject btn)
	{
		currentTextIndex = currentTextIndex + 1;
		
		// Example with three texts: presses move the index to 1, then to 2 (the last text, where
		// the button becomes "Ok"), then to 3, which equals Count and hides the panel.
		if(currentTextIndex == GetPanelData().Texts.Count)
		{
			Hide(GetPanelData().CloseAction);
		}
		else if(currentTextIndex == GetPanelData().Texts.Count - 1)
		{
			closeButton.Text = "Ok";
			spriteText.Text = GetPanelData().Texts[currentTextIndex];
		}
		else
		{
			spriteText.Text = GetPanelData().Texts[currentTextIndex];
		}
		
	}
	
	public static GameObject Create(Data lpData)
	{	
		GameObject goBlocking = PrefabsHolder.GetEndOfStoryMessagePanelPrefab();
		GameObject spawnedGO = ObjectUtils.CreateGameObject(goBlocking, 0f, 0f, -150f);			
		spawnedGO.GetComponent<EndOfStoryMessagePanel>().Init(lpData);
		spawnedGO.GetComponent<EndOfStoryMessagePanel>().Show(null);
		
		return spawnedGO;
	}
	
}
