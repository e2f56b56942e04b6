/*
 * Icon component that remembers an enemy's data and room. When asked, it opens an info dialog with
 * the enemy's name, text and info texture, unless another window is already open.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Npc/Enemy Map Icon")]
public class EnemyMapIcon : MonoBehaviour, IEnemyIcon
{
	private EnemyData	data;
	private int			roomId;

	public void Init(EnemyData data, int roomId)
	{
		// Appends a new GUID, so every icon object gets a distinct name even when the prefabs are
		// the same.
		name += Guid.NewGuid().ToString();

		this.data		= data;
		this.roomId		= roomId;
	}

	public EnemyData GetData()
	{
		return data;
	}

	public int GetRoomId()
	{
		return roomId;
	}
	
	public void ShowInfo()
	{
		// WindowState reports an open window, for example one of the hour bonus panels, and the
		// request is then ignored rather than stacking dialogs.
		if (!Game.GetWindowState().ExistWindows())
		{
			InfoIconDialog.Data idd		= new InfoIconDialog.Data();
			idd.Title					= data.GetName();
			idd.Text					= data.GetDbText();
			idd.Icon					= data.GetInfoTexture();
			idd.CloseAction				= null;

			InfoIconDialog.Create(idd);
		}
	}
}
