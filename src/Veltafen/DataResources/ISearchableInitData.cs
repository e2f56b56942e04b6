/*
 * Contract for an entry that has an id and a display text.
 */
namespace Veltafen.DataResources
{
	public interface ISearchableInitData {
		string GetId();

		string GetText();
	}

}
