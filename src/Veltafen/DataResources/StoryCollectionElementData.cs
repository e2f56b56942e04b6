/*
 * One page of a story set: its id, the id of the set it belongs to, a localized name, and a
 * picture that is loaded from Resources again on every call, with no caching.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class StoryCollectionElementData
	{
		private string id;
		private string setId;
		private string nameId;
		private string texturePath;

		public StoryCollectionElementData(string id, string setId, string nameId, string texturePath)
		{
			this.id = id;
			this.setId = setId;
			this.nameId = nameId;
			this.texturePath = texturePath;
		}

		public string GetId()
		{
			return id;
		}

		public string GetSetId()
		{
			return setId;
		}

		public string GetName()
		{
			return Localization.GetText(nameId);
		}

		public Texture2D GetTexture()
		{
			return (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
		}
	}
}
