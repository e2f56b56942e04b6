using UnityEngine;

namespace Veltafen.Quests
{
	/// <summary>
	/// Contract for an item with an id, a display name and a texture.
	/// </summary>
	public interface INamedTexture
	{
		string GetId();
		string GetName();
		Texture2D GetTexture();
	}
}
