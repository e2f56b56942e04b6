/*
 * Holds the mini-story journal. XMLMSJournalEntryDataReader turns the XML into MSJournalEntryData
 * objects, each holding its MSRecordData. The manager finds an entry by mini-story id, and the
 * entry finds a record by its id. Names and record texts are kept as localization keys and are
 * resolved on every get.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The mini-story journal of Data/ms_journal: one entry for each mini-story, with its records by id.
	/// </summary>
	public class MSJournalResourceManager
	{
		private List<MSJournalEntryData> entries;

		public MSJournalResourceManager(List<MSJournalEntryData> entries)
		{
			this.entries = entries;
		}

		public MSJournalEntryData GetEntry(string msId)
		{
			// Find returns the first entry with this id, so a second entry with the same id is
			// never reached; it returns null when none matches.
			return entries.Find(e => e.GetId() == msId);
		}
	}

	public class MSJournalEntryData
	{
		private string id;
		private string name;
		private List<MSRecordData> records;

		public MSJournalEntryData(string id, string name, List<MSRecordData> records)
		{
			this.id = id;
			this.name = name;
			this.records = records;
		}

		public string GetId()
		{
			return id;
		}

		public string GetName()
		{
			return Localization.GetText(name);
		}

		public MSRecordData GetRecord(string recId)
		{
			// Null when the record id is absent; with duplicate ids, the first record wins.
			return records.Find(r => r.GetId() == recId);
		}
	}

	public class MSRecordData
	{
		private string id;
		private string text;
		private string texturePath;
		private Texture2D texture;

		public MSRecordData(string id, string text, string texturePath)
		{
			this.id = id;
			this.text = text;
			this.texturePath = texturePath;
		}

		public string GetId()
		{
			return id;
		}

		public string GetText()
		{
			return Localization.GetText(text);
		}

		public Texture2D GetTexture()
		{
			// The field is passed by ref, so the call can set it; whatever the field holds
			// afterwards is returned.
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}
	}

	/// <summary>
	/// Reads each &lt;entry id name&gt; with its &lt;record id text texture/&gt; children.
	/// </summary>
	public class XMLMSJournalEntryDataReader : IXmlReader<MSJournalEntryData>
	{
		public List<MSJournalEntryData> Read(XmlNode parent)
		{
			List<MSJournalEntryData> entries = new List<MSJournalEntryData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				// Skips any child not named entry, which includes comment and whitespace nodes.
				if (node.Name != "entry")
				{
					continue;
				}
				List<MSRecordData> records = new List<MSRecordData>();
				foreach (XmlNode record in node.ChildNodes)
				{
					// Other children are ignored. An entry with no records gets an empty list, so
					// GetRecord returns null rather than throwing.
					if (record.Name == "record")
					{
						records.Add(new MSRecordData(record.GetStringAttribute("id"), record.GetStringAttribute("text"),
						                             record.GetStringAttribute("texture")));
					}
				}
				// Entries keep document order, which decides which duplicate GetEntry finds.
				entries.Add(new MSJournalEntryData(node.GetStringAttribute("id"), node.GetStringAttribute("name"), records));
			}
			return entries;
		}
	}
}
