/*
 * Drives the button for a location the player has not yet opened, showing its unlock price and
 * required level and buying the unlock on press. Init looks up the location by the int id it is
 * given, fills the texts and hooks OnOpen to the sibling UIButton. OnOpen spends gold, opens the
 * location and records the purchase, then enters it through the enter-room panel's hide
 * transition.
 */
using System;

using UnityEngine;
using Veltafen.DataResources;

[RequireComponent( typeof(UIButton) )]
[AddComponentMenu ("Game/EnterRoom/Enter Closed Room Button")]
public class EnterClosedRoomButton : MonoBehaviour, IGameObject, IDataView<int>
{
	#region Interface's structures
	
	[Serializable]
	public class Controls : BaseViewControls<int> 
	{
		public SpriteText priceText;
		public SpriteText reqLevelText;

	    public override void Init (int data, IGameObject parent)
	    {
	        base.Init (data, parent);
			
			Location loc = Res.GetLocationManager().GetLocation(data);
			priceText.Text = loc.GetUnlockInfo().GetPrice().ToString();
			
			// The localized template has its %level% placeholder replaced by the minimum level;
			// for example, a minimum of 12 puts 12 where %level% stood.
			string reqLvl = TextUtils.ReplaceVar(Localization.GetText("s5_needed_level"), "%level%", loc.GetUnlockInfo().GetMinLevel().ToString());
			reqLevelText.Text = reqLvl;
			
			parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(OnOpen);
	    }
		
		private void OnOpen(IUIObject btn)
		{
			Location loc = Res.GetLocationManager().GetLocation(data);
			
			// Only a gold price is handled here. For any other money type, a press does nothing.
			if(loc.GetUnlockInfo().GetMoneyType() == MoneyType.gold)
			{
				if(Game.GetPlayerStats().GetGold() >= loc.GetUnlockInfo().GetPrice())
				{
					// The location is opened and gold is taken before rewards are computed and the
					// panel hides, so the scene loads into a location that is already opened.
					Game.GetPlayerLocationsManager().Open(loc.GetId());
					Game.GetPlayerStats().AddGold(-loc.GetUnlockInfo().GetPrice(), false);
					
					Singleton<StatsManager>.GetSingleton().SendPurchase("UNLOCK_"+loc.GetId()
					,0,loc.GetUnlockInfo().GetPrice());
					
					GamePlay.ComputeRoomRewardData(loc);
					
					Singleton<XCODE>.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(),"enter_closed_room",loc.GetUnlockInfo().GetPrice(),"gold");
					
					EnterRoomPanel.GetSingleton().Hide(
						new Action<object> (t =>
					    {		
							if(XCODE.Instance)
							{
								LocationType locType = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
								XCODE.Instance.SendEnterLocationTypeEvent(locType.ToString());
							}				
							// tutorial event							
							if(Game.GetManualManager().GetCurrentStep()=="ms_205")
								Game.GetManualManager().click_on_open_for_button_on_set_ms_205();


							ObjectUtils.LoadLevel(loc.GetScene());
							
						})
					);	
				}
				else
				{	
					// Without enough gold the bank opens, unless a bank panel is already
					// registered, so repeated presses do not stack banks.
					if(!Game.GetWindowState().ExistWindow( "BANK_PANEL" ))
					{
						Bank.ShowBank();
					}
				}
			}
		}

	    public override void Reset ()
	    {
			priceText.Text = string.Empty;
			reqLevelText.Text = string.Empty;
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
