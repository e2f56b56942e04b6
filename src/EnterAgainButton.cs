/*
 * Drives the button that re-enters the location just played, showing its health cost and, on
 * press, paying it and loading the scene again. Init shows the cost for the player's current rank
 * in that location and hooks OnEnterAgain to the sibling UIButton. Reset clears the texts and
 * unhooks the handler. A press reports the last search outcome, then either enters the level
 * through the exit-room panel's hide transition or opens the shop on the foods tab.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu ("Game/EnterRoom/Enter Again Button")]
[RequireComponent( typeof(UIButton) )]
public class EnterAgainButton : MonoBehaviour, IGameObject, IDataView<Location>
{
	#region Interface's structures

	[Serializable]
	public class Controls : BaseViewControls<Location> 
	{
		public SpriteBase healthIcon;
		public SpriteText healthCount;

	    public override void Init (Location data, IGameObject parent)
	    {	
			base.Init (data, parent);
			
			healthIcon.SetTex(TexturesHolder.GetHealthTexture());
			// The cost depends on the player's rank in this location, so the same location can
			// show a different cost as that rank changes.
			healthCount.Text = data.GetReqHealth(Game.GetPlayerLocationsManager().GetLocationRank(data.GetId())).ToString();
			
			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(OnEnterAgain);
	    }
	    
		public override void Reset ()
	    {
			healthIcon.SetTex(TexturesHolder.GetTransparentTexture());
			healthCount.Text = string.Empty;
			
			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(null);
	    }
		
		private void OnEnterAgain(IUIObject btn)
		{
			// The last search result is reported on every press, before the health check, and only
			// when XCODE.Instance exists.
			if(Game.GetGameState().GetLastSearchResultStatus() == SearchResultStatus.success)
			{	
				if(XCODE.Instance)
				{
					XCODE.Instance.SendRoomSuccessEvent(Game.GetGameState().GetLastSearchRoomId());
					XCODE.Instance.SendRoomTime(Game.GetGameState().GetLastSearchRoomId(),Game.GetGameState().GetSearchTime());
				}
			}
			else
			{
				if(XCODE.Instance)
				{
					XCODE.Instance.SendRoomFailEvent(Game.GetGameState().GetLastSearchRoomId());
				}	
			}
			
			LocationRank rank =Game.GetPlayerLocationsManager().GetLocationRank(data.GetId()); 			
			int reqHealth = data.GetReqHealth(rank);
			int playerHealth = Game.GetPlayerStats().GetHealth();

			if(playerHealth >= reqHealth)
			{	
				string lvl = data.GetScene();
				// Health is taken and room rewards are computed from the exit panel's init data
				// before that panel starts hiding. The level itself loads only in the hide
				// callback, after the transition ends.
				Game.GetPlayerStats().AddHealth(-reqHealth);

				ExitRoomPanel.GetSingleton().GetInitData().Manager.GetRoomRewards(
					 ExitRoomPanel.GetSingleton().GetInitData()
				);

				ExitRoomPanel.GetSingleton().Hide( 
					new Action<object> (t =>
				    {		
						if(XCODE.Instance)
						{
							LocationType locType = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
							XCODE.Instance.SendEnterLocationTypeEvent(locType.ToString());
						}
						
						ObjectUtils.LoadLevel(lvl);
					})
				);		
			}
			else
			{					
			    // Without enough health, the player is sent to the shop's foods tab instead.
			    Shop.Create(OpenedTabType.Foods);
			}
		}
	}

	#endregion	

	public Controls controls;

	#region Non Interface's methods
	
	#region MonoBehaviour
	#endregion
	
	#endregion
	
	
	public void Init(Location data)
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
