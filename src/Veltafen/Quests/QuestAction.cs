namespace Veltafen.Quests
{
    /// <summary>
    /// Something a quest does when it starts or completes (QuestActionsReader builds them).
    /// </summary>
    public abstract class QuestAction
    {
        public abstract void Exec();
    }
}
