/*
 * Shows the room info block of the enter-room panel: the location's icon for the current game
 * mode, the player's rank in it as localized text, and a progress bar. The outer component
 * forwards Init and ResetView to Controls. Controls.Init falls back to Reset when the id matches
 * no location.
 */
using UnityEngine;

using Veltafen.Data;
using Veltafen.DataResources;

[AddComponentMenu ("Game/EnterRoom/Room Info")]
public class EnterRoomRoomInfo : MonoBehaviour, IGameObject, IDataView<int>
{
	#region Interface's structures

	[System.Serializable]
	public class Controls : BaseViewControls<int> 
	{
		public SpriteBase roomIcon;
		
		public SpriteText rankText;
		
		public UIProgressBar rankProgress;
		
	    public override void Init (int data, IGameObject parent)
	    {	
	        base.Init (data, parent);
			Location loc = Res.GetLocationManager().GetLocation(data);
			
			// A missing location is logged and the view is left in its reset state.
			if(loc == null)
			{
				Debug.LogError("location with id: "+data+" not exists ");
				Reset();
				return;
			}
			
			roomIcon.SetTex(loc.GetTexture(Game.GetGameState().GetGameMode()));

			// The rank is matched by its enum name against five known ranks. Any other name leaves
			// rankText unchanged.
			if(Game.GetPlayerLocationsManager().GetLocationRank(data).ToString() == "Beginner")
				rankText.Text = Localization.GetText("Loc_rank_beginner");
			else if(Game.GetPlayerLocationsManager().GetLocationRank(data).ToString() == "Advanced")
				rankText.Text = Localization.GetText("Loc_rank_advanced");	
			else if(Game.GetPlayerLocationsManager().GetLocationRank(data).ToString() == "Detective")
				rankText.Text = Localization.GetText("Loc_rank_detective");
			else if(Game.GetPlayerLocationsManager().GetLocationRank(data).ToString() == "Explorer")
				rankText.Text = Localization.GetText("Loc_rank_explorer");
			else if(Game.GetPlayerLocationsManager().GetLocationRank(data).ToString() == "Hunter")
				rankText.Text = Localization.GetText("Loc_rank_hunter");
			

			// The bar takes the player's progress in this location directly as its value.
			rankProgress.Value = Game.GetPlayerLocationsManager().GetProgress(data);
	    }
		
	    public override void Reset ()
	    {	
			roomIcon.SetTex(TexturesHolder.GetTransparentTexture());
			rankText.Text = string.Empty;
			rankProgress.Value = 0;
	    }
		

	    
	}

	#endregion
	
	public Controls controls;

	#region Non Interface's methods
	
	#region MonoBehaviour
	#endregion
	
	#endregion

	
	public void Init(int data)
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
