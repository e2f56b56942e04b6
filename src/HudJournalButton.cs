/*
 * When a side quest starts after the manual is completed, outlines the journal button with a
 * double contour sized to the button. The required components guarantee that the handler, the
 * contour and the button are present.
 */
using UnityEngine;

[RequireComponent(typeof(DoubleContour))]
[RequireComponent(typeof(QuestStartedHandler))] 
[RequireComponent(typeof(UIButton))]
public class HudJournalButton : MonoBehaviour 
{
	#region MonoBehaviour
	
	void OnEnable()
	{
		// The callback is registered on each enable and is not unregistered when the object is
		// disabled.
		GetComponent<QuestStartedHandler>().RegisterAction(OnQuestStarted);
	}
	
	#endregion
	
	#region Handlers
	
	private void OnQuestStarted (Veltafen.Quests.Quest q)
	{
		// No contour is shown before the manual is completed, even for side quests.
		if(!Game.GetManualManager().IsManualCompleted())
			return;
		if(Game.GetQuestManager().IsSideQuest(q))
		{
			var w = GetComponent<UIButton>().width;
			var h = GetComponent<UIButton>().height;
			GetComponent<DoubleContour>().Emit(transform, w, h, 2, 120);
			
		}
	}
	#endregion
}
