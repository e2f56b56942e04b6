using System;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Opens dialog with title and text with reaction if user tapped on exit search button.
/// </summary>
[AddComponentMenu("Search/Exit Search Button")]
[RequireComponent(typeof(UIButton))]
public class ExitSearchRoomButton : MonoBehaviour 
{
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		if (!Game.GetManualManager().IsManualCompleted())
		{
			// Hidden and disabled until the tutorial is complete; the handler is never registered
			// then.
			gameObject.SetActive(false);
			
			if (GetComponent<UIButton>()) GetComponent<UIButton>().controlIsEnabled = false;
		}
		else
		{
			GetComponent<UIButton>().SetValueChangedDelegate(OnExit);
		}
	}
	
	/// <summary>
	/// OnExit function is called if user tapped on button
	/// </summary>
	/// <param name="btn">button which reaction take</param>
	private void OnExit(IUIObject btn)
	{
		// Checked again since the tutorial state may change after Start.
		if (Game.GetManualManager().IsManualCompleted())
		{
			string posBtn = Localization.GetText("Loc_ambp_positiveBtn");
			string negBtn = Localization.GetText("Loc_ambp_negativeBtn");
			
			// Confirming ends the search as a fail after 0.01 s; declining only closes the box.
			Action positiveAction = () => {Singleton<SearchManager>.GetSingleton(false).EndSearch(SearchResultStatus.fail, 0.01f);};
			Action negativeAction = null;
			
			string dialogText = Localization.GetText("Loc_ambp_text");
			
			ActionMessageBoxPanel.Data data = new ActionMessageBoxPanel.Data()
			{
				PositiveButtonTitle = posBtn, 
				NegativeButtonTitle = negBtn, 
				DialogText = dialogText,
				PositiveAction = positiveAction, 
				NegativeAction = negativeAction
			};
			
			ActionMessageBoxPanel.Create(data);
		}
	}
}
