using UnityEngine;

namespace Veltafen.Quests
{
	/// <summary>
	/// Journal entry contract: id, text and texture.
	/// </summary>
	public interface IJournalEntry
	{
		string GetId();
		string GetText();
		Texture2D GetTexture();
	}
}
