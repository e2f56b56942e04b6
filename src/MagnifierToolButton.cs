/*
 * Magnifier tool button for the search scene. A press clears tool lights and then either offers to
 * buy the tool or spends one. When it spends one, it flies a particle effect from the button's
 * pinch-screen position to the first active searchable object, which is highlighted when the
 * effect arrives. Verify chooses between the two paths, and tutorial steps take precedence over
 * what the inventory holds. SearchManager periodically calls CreateToolLight to draw attention to
 * the button.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Search/Magnifier Tool Button")]
public class MagnifierToolButton : Singleton<MagnifierToolButton>, IToolObject {

	private const string TOOL_ID = "T001";
	
	void OnEnable() {
        GetComponent<UIButton>().SetValueChangedDelegate((btn) => {
            // StartEffect adds a BezierAnimatable to each effect, so this check ignores presses
            // while an earlier effect is still in flight.
            if (!SceneUtils.FindObjectOfType<BezierAnimatable>())
            {
                ObjectUtils.DeleteToolLights();
                StartEffect();
            }
		});
	}
	
	/// <summary>
	/// Steps ms_106 and ms_107 always allow use, even without the tool. Steps ms_103 to ms_105
	/// never allow it. Any other step allows use only if T001 is owned.
	/// </summary>
	public bool Verify() {
		string steps = Game.GetManualManager().GetCurrentStep();
		
		if (steps == "ms_106" || 
		    steps == "ms_107") {
			return true;
		}
		
		if (steps == "ms_103" || 
		    steps == "ms_104" || 
		    steps == "ms_105") {
			return false;
		}
		
		if (Game.GetPlayer().GetInventoryManager().GetToolManager().HasItem(TOOL_ID)) {
			return true;
		}
		return false;
	}
	
	public void StartEffect() {		
		if (Verify() == false) {
			if (!Game.GetWindowState().ExistWindows()) {
				string steps = Game.GetManualManager().GetCurrentStep();
				// No buy panel appears while any window is open or during these tutorial steps,
				// including ms_206, which Verify does not list.
				if (steps != "ms_103" && 
				    steps != "ms_104" && 
				    steps != "ms_105" && 
				    steps != "ms_206") {
					ToolData product = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID);
					BuyToolPanel.Create(product);
				}
			}
		} else {
			if (PinchManager.GetSingleton() != null)
	        	PinchManager.GetSingleton().ResetPinchCamera();
			
			string stepStr = Game.GetManualManager().GetCurrentStep();
			// The tool is free during ms_106 and ms_107, the same steps in which Verify grants use
			// without owning it.
			if(stepStr != "ms_106" && stepStr != "ms_107")
				Game.GetInventoryManager().GetToolManager().RemoveItem(TOOL_ID, 1);
			
			Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_TOOLS", 1);
	        if (XCODE.GetSingleton() != null) {
	            XCODE.GetSingleton().SendUseToolEvent(TOOL_ID, Veltafen.DataResources.Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel());
	        }
						
			if (stepStr == "ms_106") {
        		Game.GetManualManager().click_on_magnifier_tool_button_when_ms_106();
    		}
			
			Vector3 pagPos = GetSelfPinchPosition();
			// Both endpoints are placed at z -50 so the effect travels on one depth plane.
			Vector3 pagPosLocal = new Vector3(pagPos.x, pagPos.y, -50f);

			SearchableObject so = SearchManager.GetSingleton().GetFirstActiveObject();
			if (so != null)
			{
				Vector3 soPosLocal = new Vector3(so.transform.position.x, so.transform.position.y, -50f);
				
				GameObject effectInstance = (GameObject) Instantiate(PrefabsHolder.GetBezierParticlesPrefab(), pagPosLocal, Quaternion.identity);
				
				effectInstance.layer = LayerMask.NameToLayer("Pinch");
				
				effectInstance.AddComponent<BezierAnimatable>();
                // On arrival, emission stops and the instance is destroyed one second later, so
                // particles already emitted can still play out.
                effectInstance.GetComponent<BezierAnimatable>().Animate(pagPosLocal, soPosLocal, 1f, () => {
					effectInstance.GetComponent<ParticleEmitter>().emit = false;
                    Destroy(effectInstance, 1f);
	                // The object may have been destroyed during the flight, so it is checked again
	                // before highlighting.
	                if (so != null && so.gameObject)
	                   so.Highlight();
				});
			}
		}
	}
	
	Vector3 GetSelfPinchPosition()
	{
		// default position on the pinch screen
		var selfToolPinchPosDefault = new Vector3(1080f, -500f, -50f);
	    var pos = SceneUtils.FromDefaultToPinchPoint(selfToolPinchPosDefault);
	    return pos;
	}

    public void CreateToolLight()
    {
        // A light is created only if none of this type exists, so the repeated calls from
        // SearchManager do not stack lights.
        if (!ToolLight.ExistLight(ToolLight.LightTypes.MagnifierLight))
        {
            ObjectUtils.CreateLightAboveTarget(transform, ToolLight.LightTypes.MagnifierLight);
        }
    }
}
