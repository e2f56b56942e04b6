/*
 * Shows a modal message box with a message, one titled positive button and a close button, each of
 * which can run a caller action. Create instantiates the prefab, passes the Data to the serialized
 * Controls, and shows the panel over a dark backdrop while registering PANEL_NAME in the window
 * state. Either button hides the panel. The chosen action runs from Hide's completion callback,
 * after the window entry and backdrop are gone and just before the object is destroyed. A shared
 * closing flag lets only the first button press count.
 */
using System;
using UnityEngine;

/// <summary>
/// <c>MessageBoxPanel</c>
/// Панель с текстом сообщения и кнопками
/// </summary>
[AddComponentMenu ("Game/Panels/Message Box Panel")]
public class MessageBoxPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<MessageBoxPanel.Data>
{
    public const string PANEL_NAME = "MESSAGEBOX_PANEL";
	public Controls controls;
	private DarkTextureManager dark = new DarkTextureManager();

    public void Init(Data initData)
    {
        controls.Init(initData, this);
    }

    public void Show(Action completeAction)
    {
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        Game.GetWindowState().AddWindow(PANEL_NAME);
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
                completeAction();
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if (completeAction != null)
                completeAction(null);
            Destroy(gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public GameObject GetGameObject() { return gameObject; }

    public static void Create(Data data)
    {
        GameObject gmo = ObjectUtils.CreateGameObject(PrefabsHolder.GetMessageBoxPanelPrefab(), 0f, 120f, -150);
        gmo.GetComponent<MessageBoxPanel>().Init(data);
        gmo.GetComponent<MessageBoxPanel>().Show(null);
    }

	/// <summary>
	/// Caller-supplied content; either action may be null, in which case that button only closes
	/// the box.
	/// </summary>
	public class Data
	{
		public string Message { get; set; }
		public string PositiveButtonTitle { get; set; }
		public Action PositiveButtonAction { get; set; }
		public Action CloseButtonAction{ get; set; }
	}

    [System.Serializable]
    public class Controls : BaseViewControls<Data>
    {
        public SpriteText messageText;
        public UIButton positiveButton;
        public UIButton closeButton;
        /// <summary>
        /// Shared by both buttons, so once either is pressed the other is ignored too; it is never
        /// reset, since the panel is destroyed after hiding.
        /// </summary>
        private bool closing;

        /// <summary>
        /// data must not be null, since its Message is read right away.
        /// </summary>
        public override void Init(Data data, IGameObject parent)
        {
            base.Init(data, parent);
            messageText.Text = data.Message;
            positiveButton.SetValueChangedDelegate(OnPositiveButton);
            positiveButton.Text = data.PositiveButtonTitle;
            closeButton.SetValueChangedDelegate(OnCloseButton);
        }

        public override void Reset() { }

        private void OnPositiveButton(IUIObject btn)
        {
            // A second press while the box hides runs no action.
            if (closing)
                return;
            closing = true;
            parent.GetGameObject().GetComponent<MessageBoxPanel>().Hide(t =>
            {
                if (data.PositiveButtonAction != null)
                    data.PositiveButtonAction();
            });
        }

        private void OnCloseButton(IUIObject btn)
        {
            if (closing)
                return;
            closing = true;
            parent.GetGameObject().GetComponent<MessageBoxPanel>().Hide(t =>
            {
                if (data.CloseButtonAction != null)
                    data.CloseButtonAction();
            });
        }
    }
}
