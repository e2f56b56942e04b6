/*
 * Plain data holder pairing a string name with an integer value; it has no behavior.
 */
namespace Veltafen.MS
{
	public class MSQuestTagData
	{
		public string name;
		public int value;
	}
}
