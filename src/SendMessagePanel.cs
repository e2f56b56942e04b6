/*
 * Modal panel for writing a message on another user's wall. Init hands the target UserData to
 * Controls, which wires the close, send and text-change callbacks. Show registers the panel name
 * with the window state, places a darkening layer and plays the appear transition. Hide undoes
 * this and destroys the panel from its transition delegate. Sending starts a network call tracked
 * by a wait-operation object and closes the panel at once; empty input closes it and then shows a
 * warning box.
 */
using System;
using UnityEngine;

[AddComponentMenu("Network/Send Message Panel")]
[RequireComponent(typeof(UIPanel))]
public class SendMessagePanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<Veltafen.Data.UserData>
{
    public const string PANEL_NAME = "SEND_MESSAGE_PANEL";

    [Serializable]
    public class Controls : IViewControls<Veltafen.Data.UserData>
    {
        public UIButton closeButton;
        public UITextField inputField;
        public UIButton sendButton;

        /// <summary>
        /// The user whose wall receives the message; its id is the wall id passed to
        /// AddWallMessage.
        /// </summary>
        private Veltafen.Data.UserData data;
        private IGameObject parent;

        public void Init(Veltafen.Data.UserData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            this.closeButton.SetValueChangedDelegate(OnCloseButton);
            this.sendButton.SetValueChangedDelegate(OnSendButton);
            this.inputField.Text = string.Empty;
            this.inputField.SetValueChangedDelegate(OnInputText);
		}

        public void Reset()
        {
        }

        private void OnCloseButton(IUIObject btn)
        {
            ((IHudPanel<Veltafen.Data.UserData>)parent).Hide(null);
        }

        private void OnInputText(IUIObject txt)
        {
            // Caps the text at 150 characters on every change: pasting 160 characters keeps the
            // first 150.
            if (inputField.Text != null && inputField.Text.Length > 150)
                inputField.Text = inputField.Text.Substring(0, 150); 
        }

        private void OnSendButton(IUIObject btn)
        {
			// Because of the trim, input made only of spaces counts as empty and takes the warning
			// path.
			string msg = inputField.Text.Trim();
			
            if (!string.IsNullOrEmpty(msg))
            {
                GameObject waitOp = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0.0f, 0.0f, parent.GetGameObject().transform.position.z), Quaternion.identity);
                // The handler is attached to the wait object, and its success and failure
                // callbacks call OnSuccess and OnFail on that same object.
                waitOp.AddComponent<WallEntryAddedHandler>().RegisterAction(delegate(Veltafen.Network.IWallEntry we)
                {
                    waitOp.GetComponent<WaitOperationObject>().OnSuccess();
                },
                delegate
                {
 
                    waitOp.GetComponent<WaitOperationObject>().OnFail();
                });
 
                Action onOperationSuccess = () =>
                {
                    Debug.Log("message added");
                };
 
                Action onOperationFail = () =>
                {
                    Debug.Log("message failed");
                };
				// The first id is the wall owner, who is the target user; the second is the
				// sender, who is the local player.
				Singleton<NetworkManager>.GetSingleton(false).AddWallMessage(this.data.GetId(), Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId(), msg);
                waitOp.GetComponent<WaitOperationObject>().Init(onOperationSuccess, onOperationFail, null, 30);
                // The panel closes without waiting for the result; the wait object is a separate
                // object that Hide does not destroy.
                OnCloseButton(null);
            }
            else
            {
                ((IHudPanel<Veltafen.Data.UserData>)parent).Hide((t) =>
                {
                    // The warning box is built inside the hide callback, so it is created only
                    // once that callback runs.
                    MessageBoxPanel.Data md = new MessageBoxPanel.Data()
                    {
                        PositiveButtonTitle = Veltafen.DataResources.Localization.GetText("btn_ok"),
                        Message = Veltafen.DataResources.Localization.GetText("empty_message_warning"),
                        PositiveButtonAction = null,
                        CloseButtonAction = null,
                    };

                    MessageBoxPanel.Create(md);
                });
            }
        }
    }

    public Controls controls;
    private DarkTextureManager dark = new DarkTextureManager();

    public void Init(Veltafen.Data.UserData initData)
    {
        this.controls.Init(initData, this);
    }

    public void Show(System.Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);

        // The dark layer is placed at the panel's z plus 1 and is destroyed again in Hide.
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

        this.GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
                completeAction();
        });

        if(Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();

        this.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        // Removing the window, destroying the dark layer, calling the caller's callback and
        // destroying this object all happen in a delegate registered before StartTransition. The
        // callback runs before Destroy.
        this.GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();

            if (completeAction != null)
                completeAction(null);

            Destroy(this.gameObject);
        });

        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();

        this.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public GameObject GetGameObject()
    {
        return this.gameObject;
    }
}
