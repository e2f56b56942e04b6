using System.Collections.Generic;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The quest owners, journal entries and objectives of Data/quests_info by id; a missing section is an
	/// empty list.
	/// </summary>
	public class QuestInfoResourceManager
	{
		private List<OwnerData> owners;
		private List<JournalEntryData> journal;
		private List<ObjectiveData> objectives;

		public QuestInfoResourceManager(List<OwnerData> owners, List<JournalEntryData> journal, List<ObjectiveData> objectives)
		{
			this.owners = owners ?? new List<OwnerData>();
			this.journal = journal ?? new List<JournalEntryData>();
			this.objectives = objectives ?? new List<ObjectiveData>();
		}

		public OwnerData GetOwner(string id)
		{
			return owners.Find(o => o.GetId() == id);
		}

		public JournalEntryData GetJournalEntry(string id)
		{
			return journal.Find(j => j.GetId() == id);
		}

		public ObjectiveData GetObjective(string id)
		{
			return objectives.Find(o => o.GetId() == id);
		}
	}
}
