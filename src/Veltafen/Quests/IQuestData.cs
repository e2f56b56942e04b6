namespace Veltafen.Quests
{
	/// <summary>
	/// Quest data contract: id, type, owner, objective, name, start and final topics, and journal
	/// entry.
	/// </summary>
	public interface IQuestData
	{
		string GetId();
		QuestType GetQuestType();
        INamedTexture GetOwner();
		Objective GetObjective();
		string GetName();
		string GetStartTopic();
		string GetFinalTopic();
		IJournalEntry GetJournalEntry();
	}
}
