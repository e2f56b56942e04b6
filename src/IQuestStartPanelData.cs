/// <summary>
/// Contract for objects that supply the data shown by the start-quest panel.
/// </summary>
public interface IQuestStartPanelData
{
	StartQuestPanel.Data GetStartQuestPanelData();
}
