using UnityEngine;

/// <summary>
/// The dark backdrop behind a panel: Create puts one from Objects/DarkTexture at the given place,
/// Destroy removes it again.
/// </summary>
public class DarkTextureManager
{
	private GameObject darkTexture;

	protected virtual GameObject GetPrefab()
	{
		return PrefabsHolder.GetDarkTexturePrefab();
	}

	public void Create(Vector3 position)
	{
		Destroy();
		darkTexture = ObjectUtils.CreateGameObject(GetPrefab(), position.x, position.y, position.z);
	}

	public void Destroy()
	{
		if (darkTexture != null)
		{
			Object.Destroy(darkTexture);
		}
		darkTexture = null;
	}
}

/// <summary>
/// The backdrop of the panels opened during a search, from Objects/BlackTexture.
/// </summary>
public class DarkInSearchTextureManager : DarkTextureManager
{
	protected override GameObject GetPrefab()
	{
		return PrefabsHolder.GetDarkTexturePrefab1();
	}
}
