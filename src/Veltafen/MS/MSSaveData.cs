/*
 * Plain record grouping an id string, a stage number and a list of name/value tag entries.
 */
using System.Collections.Generic;

namespace Veltafen.MS
{
	public class MSSaveData
	{
		public string msid;
		public int stage;
		/// <summary>
		/// Starts null, since nothing here creates the list.
		/// </summary>
		public List<MSQuestTagData> tags;
	}
}
