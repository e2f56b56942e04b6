/*
 * Modal achievements window. Create spawns the prefab, wires the close button and shows it over a
 * dark overlay while registering it with the window state. Closing runs Hide, which waits for the
 * dismiss transition before it removes the overlay and the window entry, runs the callback,
 * unloads memory and destroys the object. OnDestroy then unloads the prefab.
 */
using UnityEngine;

[AddComponentMenu("Achievments/Achievment Parent Panel")]
[RequireComponent(typeof(UIPanel))]
public class AchievmentParentPanel : MonoBehaviour, IPanel, IHudPanel<object>  {
	
	public const string PANEL_NAME = "ACHIEVMENT_PARENT_PANEL";
	
	[SerializeField]
	private UIButton closeButton;
	
	private DarkTextureManager dark = new DarkTextureManager();
	
	public void Init(object initData) {
		closeButton.SetValueChangedDelegate(OnClose);
	}
	
	public void  Show(System.Action completeAction) {
		Game.GetWindowState().AddWindow(PANEL_NAME);
		
		// The overlay sits one unit further along z than the panel.
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z+1));
		
		// The delegate runs when the bring-in transition ends, so completeAction fires after the
		// panel is shown.
		this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => 
		{
			if (completeAction!=null) {
				completeAction();
			}
		});
		
		// The sound is skipped when no SoundManager exists.
		if (Singleton<SoundManager>.GetSingleton()) {
			Singleton<SoundManager>.GetSingleton().PlayPanelAppear();
		}
		this.Panel().BringInForward();
	}

	public void  Hide(System.Action<object> completeAction) {
		// Cleanup is deferred until the dismiss transition finishes.
		this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => 
		{
			
			dark.Destroy();
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			
			if (completeAction!=null) {
				completeAction(null);
			}
			Singleton<MemoryManager>.GetSingleton().Unload();
			
			Destroy(this.gameObject);
		});
		

		if (Singleton<SoundManager>.GetSingleton()) {
			Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();
		}
		this.Panel().DismissForward();
	}
	
	private void OnClose(IUIObject btn) {
		Hide(null);
	}

	//Static Methods
	public static void Create() {

		GameObject gameObject = ObjectUtils.CreateGameObject(PrefabsHolder.GetAchievmentPrefab(), 0,80,-30);
		gameObject.GetComponent<AchievmentParentPanel>().Init(null);
		gameObject.GetComponent<AchievmentParentPanel>().Show(null);
	}
	
	private void OnDestroy() {
		Debug.Log("OnDestroy AchievmentParentPanel");
		dark = null;
		closeButton = null;
		
		PrefabsHolder.UnloadAchievmentPrefab();
	}
}
