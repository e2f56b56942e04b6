using System;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Helpers the panels and scenes share: creating objects from prefabs, loading levels, keeping one
/// persistent copy of an object, tool lights and the common messages.
/// </summary>
public static class ObjectUtils
{
	private static string prevLevel;

	public static GameObject CreateGameObject(GameObject prefab, float x, float y, float z)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
	}

	public static GameObject CreateGameObject(GameObject prefab, Vector3 position)
	{
		return CreateGameObject(prefab, position.x, position.y, position.z);
	}

	/// <summary>
	/// Remembers the level being left, so LoadPrevLevel can go back to it, and its place as the game
	/// state's previous room.
	/// </summary>
	public static void LoadLevel(string level)
	{
		prevLevel = Application.loadedLevelName;
		if (Game.GetGameState() != null && Singleton<SceneManager>.GetSingleton(false))
		{
			Game.GetGameState().SetPrevRoomId(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
		}
		Application.LoadLevel(level);
	}

	public static void LoadPrevLevel()
	{
		LoadLevel(string.IsNullOrEmpty(prevLevel) ? Application.loadedLevelName : prevLevel);
	}

	public static void ReloadSelf()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// The first object to call keeps itself across levels and sets created; a later copy destroys
	/// itself and returns false.
	/// </summary>
	public static bool MakePersistent(GameObject gameObject, ref bool created)
	{
		if (created)
		{
			UnityEngine.Object.Destroy(gameObject);
			return false;
		}
		created = true;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		return true;
	}

	public static void SetEmptySpriteTexts(params SpriteText[] texts)
	{
		foreach (SpriteText text in texts)
		{
			if (text != null)
			{
				text.Text = string.Empty;
			}
		}
	}

	public static void SetNullButtons(params UIButton[] buttons)
	{
		foreach (UIButton button in buttons)
		{
			if (button != null)
			{
				button.SetValueChangedDelegate(null);
			}
		}
	}

	public static GameObject CreateSpriteWithTexture(Texture2D texture, Vector3 position, Vector2 size)
	{
		GameObject obj = new GameObject("SpriteWithTexture");
		obj.transform.position = position;
		PackedSprite sprite = obj.AddComponent<PackedSprite>();
		sprite.SetTex(texture);
		sprite.SetSize(size.x, size.y);
		return obj;
	}

	public static void CreateLightAboveTarget(Transform target, int lightId)
	{
		GameObject light = CreateGameObject(ToolLight.GetPrefab(), target.position.x, target.position.y, target.position.z - 1f);
		light.GetComponent<ToolLight>().Init(lightId);
	}

	public static void DeleteToolLights()
	{
		foreach (ToolLight light in SceneUtils.FindObjectsOfType<ToolLight>())
		{
			UnityEngine.Object.Destroy(light.gameObject);
		}
	}

	public static void CreateFullHealthMsg()
	{
		MessageBoxPanel.Create(new MessageBoxPanel.Data { Message = Localization.GetText("s6_msg_full_health"), PositiveButtonTitle = Localization.GetText("btn_ok") });
	}

	public static void ShowInternetConnectionError()
	{
		MessageBoxPanel.Create(new MessageBoxPanel.Data { Message = Localization.GetText("verify_internet_connection"), PositiveButtonTitle = Localization.GetText("btn_ok") });
	}
}
