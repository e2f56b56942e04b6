/*
 * Gives MonoBehaviours a stored callback and gives UI panels a shared show and hide lifecycle.
 * BasePanel keeps its init data and registers its name with the window state when shown. It places
 * a dark backdrop next to itself and plays its forward transitions. Completion callbacks and
 * sounds run from a one-shot transition delegate, and Hide finally destroys the panel's
 * GameObject.
 */
using UnityEngine;

public abstract class BaseHandler<T> : MonoBehaviour {
	protected T action;

	public void RegisterAction(T action) {
		this.action = action;
	}
}

public abstract class TwoStateHandler<T, U> : BaseHandler<T> {
	protected U failAction;

	/// <summary>
	/// Sets both callbacks at once; the one-argument overload inherited from BaseHandler still sets
	/// only the success action.
	/// </summary>
	public void RegisterAction(T successAction, U failAction) {
		this.action = successAction;
		this.failAction = failAction;
	}
}

public abstract class BasePanel<T> : MonoBehaviour, IPanel, IHudPanel<T> {
	
	private T panelData;
	public abstract string GetPanelName ();
	public DarkTextureManager dark = new DarkTextureManager();

	public T GetPanelData() {
		return this.panelData;
	}

	public virtual void Init(T initData) {
		this.panelData = initData;
	}

	public virtual void Show(System.Action completeAction = null) {
		Game.GetWindowState().AddWindow(GetPanelName());

		// The backdrop is centered one unit further along z than the panel.
		dark.Create(StandardPositions.GetCenterVectorOnZ (gameObject.transform.position.z + 1));
		this.Panel().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => { 
			if (completeAction != null) {
				completeAction();
			}
			
			if (SoundManager.GetSingleton(false) != null) {
				SoundManager.GetSingleton(false).PlayPanelAppear ();
			}
		});
		
		this.Panel().BringInForward();
	}
	
	public virtual void Hide(System.Action<object> completeAction = null) {
		this.Panel().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => {
			// The window entry, the backdrop and the GameObject are all removed only once the
			// dismiss transition reports back.
			Game.GetWindowState().RemoveWindow(GetPanelName());
			dark.Destroy();
			if (completeAction != null) {
				completeAction(null);
			}
			
			if (SoundManager.GetSingleton(false) != null) {
				SoundManager.GetSingleton(false).PlayPanelDisappear();
			}

			Destroy(gameObject);
		});
		this.Panel().DismissForward();
	}


}
