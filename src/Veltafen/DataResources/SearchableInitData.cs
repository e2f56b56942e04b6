/*
 * Pairs an id with a text key and localizes the key on each GetText call.
 */
namespace Veltafen.DataResources
{
	public class SearchableInitData : ISearchableInitData {
		string id;
		string text;

		public SearchableInitData (string id, string text) {
			this.id = id;
			this.text = text;
		}

		public string GetId() {
			return id;
		}

		public string GetText() {
			return Localization.GetText(this.text);
		}
	}
}
