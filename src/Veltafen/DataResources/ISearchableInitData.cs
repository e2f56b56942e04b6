namespace Veltafen.DataResources
{
	/// <summary>
	/// Id with a text key; implementations return the localized text.
	/// </summary>
	public interface ISearchableInitData {
		string GetId();

		string GetText();
	}

}
