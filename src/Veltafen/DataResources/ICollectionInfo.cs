/*
 * Collection info contract: id, name, texture, and the kind of collection info.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public interface ICollectionInfo
	{
		string GetId();
		string GetName();
		Texture2D GetTexture();
		CollectionInfoType GetInfoType();
	}
}
