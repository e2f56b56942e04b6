/*
 * Shows one leaderboard row, using a highlighted background for the player and a transparent one
 * for other entries. A count of int.MinValue marks the row as empty, and its text is cleared.
 */
using UnityEngine;
using System;
using Veltafen.Data;

[AddComponentMenu("Game/EnterRoom/RecordViewContainer")]
public class RecordViewContainer : MonoBehaviour, IGameObject, IDataView<RecordViewContainer.InitData>
{
	#region Public fields
	#region Init data class
	public class InitData
	{
		public RecordData Data { get; set; }
		public bool IsPlayer { get; set; }
		public int RecordCounter {get; set;}
	}
	#endregion
	
	#region Controls class
	[Serializable]
	public class Controls : BaseViewControls<InitData>
	{
		public SpriteBase pan;
		public SpriteText nameCountText;
		
		public override void Init (InitData data, IGameObject parent	)
		{
			base.Init (data, parent);
			
			
			if (data.IsPlayer)
			{
				pan.SetTex(TexturesHolder.GetRecordPanTexture());	
			}
			else
			{
				pan.SetTex(TexturesHolder.GetTransparentTexture());
			}
			
			
			if (data.Data.GetCount() != int.MinValue)
			{
				// This produces text such as "3. 120 - name", using the caller's RecordCounter as
				// the rank.
				nameCountText.Text = data.RecordCounter.ToString() 
					+ ". " + data.Data.GetCount().ToString() + " - " 
						+ GetVerifiedUserName(data.Data.GetUserName());
			}
			else
			{
				nameCountText.Text = string.Empty;
			}
		}
		
		/// <summary>
		/// The name is trimmed and then cut to at most 10 characters. For example, " abcdefghijkl "
		/// becomes "abcdefghij", and null or empty gives an empty string.
		/// </summary>
		private string GetVerifiedUserName(string nm)
		{
			if (string.IsNullOrEmpty(nm))
				return string.Empty;
			
			if (nm.Trim().Length > 10)
			{
				return nm.Trim().Substring(0, 10);
			}
			
			return nm.Trim();
		}

		public override void Reset ()
		{
			pan.SetTex(TexturesHolder.GetTransparentTexture());

			nameCountText.Text = string.Empty;
		}
	}
	#endregion
	
	public Controls controls;
	#endregion
	
	#region Methods

	public void Init(InitData data)
	{
		controls.Init(data, this);
	}
	
	public void ResetView()
	{
		controls.Reset();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	#endregion
}
