/*
 * Fills one list row of the enter-room panel with a collection element's icon, name, drop chance
 * and rank requirement for one location. The outer component only forwards Init and ResetView to
 * its serialized Controls, which write to the sprites and texts. EnterRoomPanel creates these rows
 * and passes each element together with the location id.
 */
using UnityEngine;

using Veltafen.DataResources;

using Veltafen.Data;
using System;

[AddComponentMenu ("Game/EnterRoom/Collection Element Data View Container")]
public class CollectionElementDataViewContainer : MonoBehaviour, IGameObject, IDataView<CollectionElementDataViewContainer.InitData>
{		
	#region Interface's structures
	
	/// <summary>
	/// Input for one row: the element, and the location whose rank and chance info is read from
	/// that element.
	/// </summary>
	public class InitData
	{
		public Veltafen.DataResources.CollectionElementData Data { get;set; }
		public int LocationId { get; set; }
	}

	[Serializable]
	public class Controls : BaseViewControls<InitData>
	{			
		public SpriteBase icon;
		public SpriteText elementName;
		public SpriteText rankText;
		public SpriteText probText;
		public SpriteBase probPan;
		
	    public override void Init (InitData data, IGameObject parent)
	    {
	        base.Init (data, parent);
			
			icon.SetTex(data.Data.GetTexture());
			elementName.Text = data.Data.GetName();
			
			// The player's rank in this location is compared with the element's minimum rank as
			// integers. At or above it, the row reads as completed on a green panel. Below it, the
			// row names the required rank on a red panel.
			int playerRank = (int)Game.GetPlayerLocationsManager().GetLocationRank(data.LocationId);								
			if(playerRank >= (int)data.Data.GetLocationInfo(data.LocationId).GetMinRank())
			{
				rankText.Text = Localization.GetText("Loc_rank_completed");
				probPan.SetTex(TexturesHolder.GetCeGreenTexture());
			}
			else
			{
				// The required rank is matched by its enum name. A name outside these five leaves
				// rankText unchanged, though the panel still turns red.
				if( data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Beginner")
					rankText.Text = Localization.GetText("Loc_rank_beginner");
				else if( data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Advanced")
					rankText.Text = Localization.GetText("Loc_rank_advanced");	
				else if( data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Detective")
					rankText.Text = Localization.GetText("Loc_rank_detective");
				else if( data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Explorer")
					rankText.Text = Localization.GetText("Loc_rank_explorer");
				else if( data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Hunter")
					rankText.Text = Localization.GetText("Loc_rank_hunter");
				
				probPan.SetTex(TexturesHolder.GetCeRedTexture());
			}
			
			// The chance is shown as the number followed by a percent sign, so a value of 25 reads
			// "25%".
			probText.Text = data.Data.GetLocationInfo(data.LocationId).GetProb().ToString()+"%";
			
	    }
		
	    public override void Reset ()
	    {
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			probPan.SetTex(TexturesHolder.GetTransparentTexture());
			// Clears the icon and panel to a transparent texture and empties every text, so the
			// row shows nothing from its last element.
			ObjectUtils.SetEmptySpriteTexts(new SpriteText[]{elementName, rankText, probText});
	    }
	    
	}

	#endregion
	public Controls controls;

	#region Non Interface's methods
	
	#region MonoBehaviour		
	#endregion
	
	#endregion
	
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
		return this.gameObject;
	}

}
