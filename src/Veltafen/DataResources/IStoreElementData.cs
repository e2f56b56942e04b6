/*
 * Store element contract: id, name, description, price with its money type, icon prefab, store
 * category and texture.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public interface IStoreElementData
	{
		string GetId();
		string GetName();
		string GetDescription();

		MoneyType GetMoneyType();
		int GetPrice();

		GameObject GetIconPrefab();
		StoreDataType GetStoreDataType();
		Texture2D GetTexture();
	}
}
