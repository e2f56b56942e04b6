/*
 * Holds one quest objective. It stores its name and reward text as localization keys, which are
 * resolved on each get and fall back to the key itself. It also keeps a texture path that is
 * loaded from Resources on each call. The element id is returned as stored.
 */
using UnityEngine;
using Veltafen.Quests;

namespace Veltafen.DataResources
{
	/// <summary>
	/// A quest's objective: what kind of thing it asks for (its element id), its picture and reward text.
	/// </summary>
	public class ObjectiveData
	{
		private string id;
		private string nameId;
		private ObjectiveType type;
		private string elementId;
		private string texturePath;
		private string rewardTextId;

		public ObjectiveData(string id, string nameId, ObjectiveType type, string elementId, string texturePath, string rewardTextId)
		{
			this.id = id;
			this.nameId = nameId;
			this.type = type;
			this.elementId = elementId;
			this.texturePath = texturePath;
			this.rewardTextId = rewardTextId;
		}

		public string GetId()
		{
			return id;
		}

		public string GetName()
		{
			return Localization.GetText(nameId);
		}

		public ObjectiveType GetObjectiveType()
		{
			return type;
		}

		public string GetElementId()
		{
			return elementId;
		}

		public string GetRewardText()
		{
			// Returns rewardTextId itself when the localization table has no text for it.
			return Localization.GetText(rewardTextId);
		}

		public Texture2D GetTexture()
		{
			// Null when no texture is at the path; nothing is cached between calls.
			return (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
		}
	}
}
