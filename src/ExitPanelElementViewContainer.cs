/*
 * Fills one list row with an icon and a name taken directly from its Data, and Reset clears both
 * so the row shows nothing. The outer component forwards Init and ResetView to Controls.
 */
using System;

using UnityEngine;


using Veltafen.Data;

[AddComponentMenu ("Game/EnterRoom/Exit Panel Element View Container")]
[RequireComponent (typeof (UIListItemContainer))]
public class ExitPanelElementViewContainer : MonoBehaviour, IGameObject, IDataView<ExitPanelElementViewContainer.Data>
{
	/// <summary>
	/// Row contents arrive ready to display, with no lookup.
	/// </summary>
	public class Data
	{
		public Texture2D Icon {get;set;}
		public string Name{get;set;}
	}
	
	#region Interface's structures
	
	[Serializable]
	public class Controls : BaseViewControls<Data>
	{			
		public SpriteBase icon;
		
		public SpriteText name;
		
	    public override void Init (Data data, IGameObject parent)
	    {
	        base.Init (data, parent);
			
			icon.SetTex(data.Icon);

			name.Text = data.Name;
	    }
		
	    public override void Reset ()
	    {
			icon.SetTexture(TexturesHolder.GetTransparentTexture());
			name.Text = string.Empty;
	    }
	    
	}

	#endregion
	
	public Controls controls;
	
	public void Init(Data data)
	{
		controls.Init(data, this);
	}
	
	public void ResetView()
	{
		controls.Reset();
	}

	public GameObject GetGameObject()
	{
		return this.gameObject;
	}
}
