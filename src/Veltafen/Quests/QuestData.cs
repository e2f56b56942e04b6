/*
 * Holds one quest's static description: id, type, owner, objective, journal entry, and
 * localization keys for name, topics and hint. The constructor resolves owner, objective and
 * journal entry at once through the quest info resource manager. The text getters translate their
 * keys through Localization on every call.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Quests
{
	public class QuestData : IQuestData
	{

		private string id;
		
		private QuestType questType;
		
		private QuestOwner owner;
		
		private Objective questObjective;
		
		private string name;
		
		private string startTopic;
		
		private string finalTopic;
		
		private IJournalEntry journalEntry;
		
		private string hint;

        
		public QuestData(string id, QuestType qType, string ownerId, 
										string objectiveId, string qName, 
										string sTopic, string fTopic, 
										string jId, string hint)
		{
			this.id = id;
			this.questType = qType;
			this.owner = new QuestOwner(ownerId);
			this.questObjective = new Objective(objectiveId);
			this.name = qName;
			this.startTopic = sTopic;
			this.finalTopic = fTopic;
			// The journal data is copied into a JournalEntry, whose texture is loaded on first
			// use.
			JournalEntryData journalEntryData = Res.GetQuestInfoResourceManager().GetJournalEntry(jId);
			this.journalEntry = new JournalEntry(journalEntryData.GetId(), journalEntryData.GetText(), journalEntryData.GetTexturePath());
			this.hint = hint;
		}
		
		public string GetHint()
		{
			return Localization.GetText(hint);
		}
		
		public string GetId()
		{
			return id;
		}

		public QuestType GetQuestType()
		{
			return questType;
		}


		/// <summary>
		/// The owner is exposed only through INamedTexture.
		/// </summary>
		public INamedTexture GetOwner()
		{
			return owner;
		}


		public Objective GetObjective()
		{
			return questObjective;
		}


		public string GetName()
		{
			return Localization.GetText(name);
		}


		public string GetStartTopic()
		{
			return Localization.GetText(startTopic);
		}


		public string GetFinalTopic()
		{
			return Localization.GetText(finalTopic);
		}


		public IJournalEntry GetJournalEntry()
		{
			return journalEntry;
		}

	}
}
