/*
 * Drives the button that enters an already opened location, showing its health cost and, on press,
 * paying it and loading the scene. Init and InitTutorial both look up the location by id, show the
 * cost for the player's current rank and hook OnEnter to the sibling UIButton. OnEnter chooses one
 * of three outcomes: entering, opening the inventory's foods tab when the player holds food, or
 * opening the shop's foods tab.
 */
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent( typeof(UIButton) )]
[AddComponentMenu ("Game/EnterRoom/Enter Opened Room Button")]
public class EnterOpenedRoomButton : MonoBehaviour, IGameObject, IDataView<int>
{
	#region Interface's structures

	[System.Serializable]
	public class Controls : BaseViewControls<int> 
	{
		public SpriteBase healthIcon;
		public SpriteText countText;
		
	    public override void Init (int data, IGameObject parent)
	    {	
	        base.Init (data, parent);
			
			Location loc = Res.GetLocationManager().GetLocation(data);
			if(loc == null)
			{
				Debug.LogError(" not founded location with id: "+data);
			}

			healthIcon.SetTex(TexturesHolder.GetHealthTexture());
		
			// The cost shown is read for the player's current rank in this location.
			LocationRank playersRank = Game.GetPlayerLocationsManager().GetLocationRank(data);

			int reqHealth = loc.GetReqHealth(playersRank);
			
			countText.Text = reqHealth.ToString();

			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(OnEnter);
	    }
		
		/// <summary>
		/// Sets up the same texts and press handler as Init, and is reached through the outer
		/// component's InitTutorial.
		/// </summary>
		public void InitTutorial (int data, IGameObject parent)
	    {	
	        base.Init (data, parent);
			
			Location loc = Res.GetLocationManager().GetLocation(data);
			if(loc == null)
			{
				Debug.LogError(" not founded location with id: "+data);
			}
			
			healthIcon.SetTex(TexturesHolder.GetHealthTexture());
			
			LocationRank playersRank = Game.GetPlayerLocationsManager().GetLocationRank(data);

			int reqHealth = loc.GetReqHealth(playersRank);
			
			countText.Text = reqHealth.ToString();

			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(OnEnter);
	    }
		
		
	    public override void Reset ()
	    {
			healthIcon.SetTex(TexturesHolder.GetTransparentTexture());
			countText.Text = string.Empty;
	    }

		private void OnEnter(IUIObject btn)
		{
			UnityEngine.Debug.Log("Enter Opened Room Button : On Enter : User Enters Room");
			Location loc = Res.GetLocationManager().GetLocation(data);
			
			LocationRank playersRank = Game.GetPlayerLocationsManager().GetLocationRank(data);
			// The cost is recomputed on press rather than reused from Init, so it reflects the
			// player's rank at that moment.
			int reqHealth = loc.GetReqHealth(playersRank);
			
			if(Game.GetPlayerStats().GetHealth() >= reqHealth)
			{
				// Rewards are computed and health is taken before the panel starts hiding. The
				// scene loads only once the hide transition completes.
				GamePlay.ComputeRoomRewardData(Res.GetLocationManager().GetLocation(data));
				Game.GetPlayerStats().AddHealth(-reqHealth);
				EnterRoomPanel.GetSingleton().Hide(
					new System.Action<object> (t =>
				    {		
						if(XCODE.Instance)
						{
							LocationType locType = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
							XCODE.Instance.SendEnterLocationTypeEvent(locType.ToString());
						}

						ObjectUtils.LoadLevel(loc.GetScene());
					})
				);				
			}
			else if(Game.GetInventoryManager().GetFoodManager().HasAnyItems())
			{
				if(!Game.GetWindowState().ExistWindow( "INVENTORY_PANEL" ))
				{
				    Inventory.Create(OpenedTabType.Foods);
				}
			}
			else
			{
				if(!Game.GetWindowState().ExistWindow( "SHOP_PANEL" ))
				{
				    Shop.Create(OpenedTabType.Foods);
				}
			}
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
	
	public void InitTutorial(int data)
	{
		controls.InitTutorial(data, this);			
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
