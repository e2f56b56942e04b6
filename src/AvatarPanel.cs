/*
 * Avatar chooser dialog: Create instantiates the prefab, Init preselects the player's avatar and
 * wires the buttons, and Show registers the window, dims the background and plays the entry
 * transition. Accept saves a positive selection to player stats, and both buttons then Hide, which
 * after the exit transition unregisters the window, removes the dimming and destroys the panel;
 * OnDestroy unloads the prefab.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Game/Avatar/Panel")]
public class AvatarPanel : Singleton<AvatarPanel>, IPanel, IHudPanel<object> {
	
	public const string PANEL_NAME = "AVATAR_PANEL";

	public AvatarElement[] elements;
	public Transform highlight;
	
	public UIButton closeButton;
	public UIButton acceptButton;
	
	private DarkTextureManager dark = new DarkTextureManager();
	
	private int selectedAvatarId;
	
	/// <summary>
	/// Linear search by id. An id that matches no element leaves both the selection and the
	/// highlight unchanged, so selectedAvatarId can stay 0, and Accept then does nothing. The
	/// highlight is placed 0.2 lower in z than the element.
	/// </summary>
	public void SelectElement(int avaId) {
		for(int id = 0; id < elements.Length; id++) {
			if(elements[id].GetAvatarId() == avaId) {
				selectedAvatarId = avaId;
				highlight.transform.localPosition = new Vector3(elements[id].transform.localPosition.x, elements[id].transform.localPosition.y, elements[id].transform.localPosition.z - 0.2f);
				break;
			}
		}
	}
		
	public void Init(object initData) {		
		// A stored avatar of 0 or less counts as none chosen, so id 1 is preselected.
		if(Game.GetPlayerStats().GetAvatar() > 0) {
			SelectElement( Game.GetPlayerStats().GetAvatar() );
		} else {
			SelectElement(1);
		}
			 
		closeButton.SetValueChangedDelegate(OnClose);
		acceptButton.SetValueChangedDelegate(OnAccept);
	}
	
	public void Show( Action completeAction ) {
		Game.GetWindowState().AddWindow(PANEL_NAME);
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
		// This runs when the entry transition ends, so the name dialog opens only after the panel
		// is fully shown.
		GetComponent<UIPanel>().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => {
			if(completeAction != null) {
				completeAction();	
			}
			if(!LocalSaver.IsNameTyped()) {
				InputNameDialogNew.Create();	
			}
		});
		
		if(Singleton<SoundManager>.GetSingleton(false)) {
			Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
		}
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	public void Hide( System.Action<object> completeAction ) {
		// Unregistering, undimming and self-destruction all wait until the exit transition
		// finishes.
		GetComponent<UIPanel>().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => {
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			if(completeAction != null) {
				completeAction(null);
			}
			Destroy (gameObject);
		});
		
		if(Singleton<SoundManager>.GetSingleton(false)) {
			Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
		}
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	
	void OnDestroy() {
		Debug.Log ( "OnDestroy AvatarPanel" );
		dark = null;		
		elements = null;
		highlight = null;
				
		closeButton = null;
		acceptButton = null;
		
		PrefabsHolder.UnloadAvatarPanelPrefab();
		
	}
	
	void OnClose(IUIObject btn) {
		Hide(null);
	}
	
	void OnAccept(IUIObject btn) {
		if(selectedAvatarId > 0) {
			Game.GetPlayerStats().SetAvatar(selectedAvatarId);
			Hide(null);
		}
	}

	public static void Create() {
		GameObject obj = (GameObject) Instantiate(PrefabsHolder.GetAvatarPanelPrefab(), new Vector3(0, 0, -30), Quaternion.identity);
		obj.GetComponent<AvatarPanel>().Init(null);
		obj.GetComponent<AvatarPanel>().Show(null);
	}
}
