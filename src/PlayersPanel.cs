/*
 * Runs the Players tab. It shows a fixed set of user views filled from a random user list and lets
 * the player add friends, either by typing a friend's hex code or from the list itself. The player
 * can also send their own code by mail. When it starts, it either reuses the cached random users
 * or, once the reload interval has passed, stamps a new update time and asks the server for a new
 * list. The list then reaches the views through the RandomUsersReceivedHandler on this object.
 * Controls holds the serialized UI references and connects their button callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.Data;
using Veltafen.DataResources;

public class PlayersPanel : Singleton<PlayersPanel>, IGameObject, ITabPanel<List<UserData>>
{
    public Controls controls;
    /// <summary>
    /// Set only by the first Update, which also calls OnStart a second time after the call from
    /// OnEnable.
    /// </summary>
    bool initialized = false;

    /// <summary>
    /// Обработчик события постинга кода в соцсети
    /// </summary>
    /// <param name="socialAction">Код соц. сети</param>
    /// <param name="actionKey">Ключ действия</param>
    void OnCodePosted(FacebookController.SocialAction socialAction, string actionKey)
    {
        // Reacts only to a message post tagged with the action key "POST_CODE". Every other social
        // action is ignored.
        if (socialAction == FacebookController.SocialAction.POST_MESSAGE && actionKey == "POST_CODE")
        {
            //возвращемся в стену
            NetworkPanel.Instance.Hide(null);
        }        
    }

    #region IGameObject implementation
    public GameObject GetGameObject()
    {
        return gameObject;
    }
    #endregion

    /// <summary>
    /// Receives the text from the friend-code dialog. Null, empty or whitespace-only input shows
    /// the invalid-code message without contacting the server.
    /// </summary>
    public void OnInputFriendCode(string code)
    {
        if(code == null)
        {
            this.ShowInvalidCodeMessage();
            return;
        }

        if(code.Trim() == string.Empty)
        {
            this.ShowInvalidCodeMessage();
            return;
        }

        try
        {
            // The code is read as base-16, so "1F" becomes 31. Text that is not hex throws
            // FormatException, and more than 16 hex digits throws OverflowException. Both show the
            // invalid-code message.
            Int64 friendCode = Convert.ToInt64(code, 16);
                        
            // The handler component is added only once, then re-registered with the same callbacks
            // on every submission.
            if (!GetComponent<FriendCodeAddedHandler>())
            {
                gameObject.AddComponent<FriendCodeAddedHandler>();
            }
            GetComponent<FriendCodeAddedHandler>().RegisterAction(FriendCodeAdded, FriendCodeAddedError);
            
            long userID = NetworkManager.Instance.GetUserManager().GetPlayerId();
            
            //здесь проверяем, что код у нас не наш
            if (userID != friendCode)
            {
                // When the code equals the player's own id, nothing is sent and no message is
                // shown.
                NetworkManager.Instance.AddFriendCode(userID, friendCode);
            }
        }
        catch (FormatException e)
        {
            print(e.Message);
            ShowInvalidCodeMessage();
        }
        catch (OverflowException e)
        {
            print(e.Message);
            ShowInvalidCodeMessage();
        }
    }

    private void ShowInvalidCodeMessage()
    {
        var data = new global::MessageBoxPanel.Data()
        {
            Message = Localization.GetText("you_input_invalid_code"),
            PositiveButtonTitle = Localization.GetText("close_text"),
            PositiveButtonAction = null,
            CloseButtonAction = null
        };
        MessageBoxPanel.Create(data);
    }

    void FriendCodeAdded(UserData data)
    {
        print("you added user: " + data.GetId() + " to friends");
    }

    //где собствено получчали ошибку - передаем ее в обработчик
    void FriendCodeAddedError(int errorCode)
    {
        print("error code: " + errorCode);
    }

    /// <summary>
    /// Called through the RandomUsersReceivedHandler registered in OnStart, and passes the new list
    /// straight to the views.
    /// </summary>
    void OnRandomUsersReceived(List<UserData> data)
    {
        Init(data);
    }

    /// <summary>
    /// On failure every view is cleared instead of keeping the old entries.
    /// </summary>
    void OnRandomUsersReceivedFail()
    {
        ResetPanel(); // FAIL
    }

    #region ITabPanel implementation
    /// <summary>
    /// Does not change the initialized flag; only Update sets it.
    /// </summary>
    public void Init(List<UserData> data)
    {
        controls.Init(data, this);        
    }

    public bool IsInitialized()
    {
        return initialized;
    }
    #endregion

    public void ResetPanel()
    {
        controls.Reset();        
    }

    
    #region MonoBehaviour implemetation
    /// <summary>
    /// Runs OnStart each time the panel is enabled and registers the social-post callback.
    /// FacebookHandler must already be on this object, or GetComponent returns null and the call
    /// throws.
    /// </summary>
    void OnEnable()
    {
        OnStart();
        GetComponent<FacebookHandler>().RegisterAction(OnCodePosted);
    }



    public void OnStart()
    {
        print ("OnStart() on PlayersPanel callled");
        // Attaches the handler that routes each received list to Init, or that clears the views on
        // failure.
        GetComponent<RandomUsersReceivedHandler>().RegisterAction(OnRandomUsersReceived, OnRandomUsersReceivedFail);
        
        // Вынужденная мера
        controls.InitReloadSystem();

        // The update time is stamped before the request, so neither this check nor
        // ReloadPlayersSystem starts another reload until a full interval has passed.
        if(IsNeedReloadPlayers())
        {            
            // задаем новый интервал
            Game.GetGameState().SetPlayersUpdateTime(DateTime.Now);
			
			// анимируем перезагрузку списка объекта
			GameObject waitOp = (GameObject)(GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -200), Quaternion.identity));
			
			// The wait object is only a loading indicator. Its handler calls OnSuccess or OnFail,
			// and the users themselves come through the handler on this panel.
			WaitOperationObject op = waitOp.GetComponent<WaitOperationObject>();

	        waitOp.AddComponent<RandomUsersReceivedHandler>().RegisterAction(delegate(System.Collections.Generic.List<UserData> lst)
	        {
				op.OnSuccess();
	        }, delegate()
	        {
	            waitOp.GetComponent<WaitOperationObject>().OnFail();
	        });

            // инициализация
            waitOp.GetComponent<WaitOperationObject>().Init(null, null, null, 30f);

			// Запрашиваем список пользователей вручную
			NetworkManager.Instance.GetRandomUsers();
        }
        else
        {
            // Within the interval, the users already held by the server user manager are shown
            // without a request.
            Init(NetworkManager.Instance.GetServerUserManager().GetRandomUsers());
        }
    }

	/// <summary>
	/// The comparison is strictly greater than. With an interval of 300, a gap of 301 seconds
	/// reloads and a gap of exactly 300.0 seconds does not.
	/// </summary>
	bool IsNeedReloadPlayers()
	{
		var lastTime = Game.GetGameState().GetPlayersUpdateTime();
        var currentTime = DateTime.Now;
        var interval = currentTime - lastTime;

        if(interval.TotalSeconds > Settings.GetUpdatePlayersInterval())
        {
            return true;
        }

		return false;
	}
    
    // Обеспечиваем регулярную инициализацию
    void Update()
    {
        if (!IsInitialized())
        {
            initialized = true;
            OnStart();
        }
    }

    #endregion
    
    void OnDestroy()
    {
        Debug.Log("OnDestroy PlayersPanel");
        
        controls.views = null;        
        controls.closeButton = null;
        controls.reloadPlayerSystem = null;

        controls.inputCodeButton = null;
        controls.inputCodeText = null;
        controls.facebookButton = null;
        controls.mailButton = null;
        controls = null;
    }

    #region Controls
    /// <summary>
    /// Serialized UI references for the tab and the wiring of their button callbacks. Init needs a
    /// non-null list and a user record for the player's own id.
    /// </summary>
    [Serializable]
    public class Controls : IViewControls<List<UserData>>
    {
        private List<UserData> data;
        private IGameObject parent;

        public PlayersPanelView[] views;
        public UIButton closeButton;
        public ReloadPlayersSystem reloadPlayerSystem;
        public UIButton inputCodeButton;
        public SpriteText inputCodeText;
        public UIButton facebookButton;
        public UIButton mailButton;
        [SerializeField]private UIButton twitterButton;

        public void Init(List<UserData> data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // With 5 views and 3 users, views 0 to 2 show users and views 3 and 4 are cleared.
            // With 7 users, only the first 5 are shown and the second loop does not run.
            for (int i = 0; i < Math.Min(views.Length, data.Count); ++i)
            {
                views[i].Init(data[i]);                
            }
            for (int i = data.Count; i < views.Length; i++)
            {
                views[i].ResetView();
            }
            closeButton.SetValueChangedDelegate(OnClose);

            inputCodeButton.EnableButton(OnInputCodeButton);

            // The localized text's %code% is replaced by the player's own id in hex, which is the
            // code friends type into their dialog.
            string codeText = TextUtils.ReplaceVar(Localization.GetText("input_code_text"), "%code%", NetworkManager.Instance.GetUserManager().GetUser(NetworkManager.Instance.GetUserManager().GetPlayerId()).GetHexIdString());
            inputCodeText.Text = codeText;

            mailButton.SetValueChangedDelegate(OnMainButton);
        }

        public void InitReloadSystem()
        {
            reloadPlayerSystem.Init();
        }

        public void Reset()
        {
            for (int i = 0; i < views.Length; i++)
            {
                views[i].ResetView();            
            }        
        }

        void OnClose(IUIObject btn)
        {
            if (NetworkPanel.Instance)
            {
                NetworkPanel.Instance.Hide(null);
            }        
        }

        void OnInputCodeButton(IUIObject btn)
        {
            // The code dialog opens only while the friend count is below the configured maximum.
            // Otherwise a limit message is shown.
            int friendCount = NetworkManager.Instance.GetServerUserManager().GetFriends().Count;

                if (friendCount < Settings.GetMaxNumberFriends())
            {
                // Prevents a second code dialog when one is already registered under
                // "TEXT_FIELD_DIALOG".
                if (!Game.GetWindowState().ExistWindow("TEXT_FIELD_DIALOG"))
                {
                    GameObject textFieldDialog = (GameObject)(GameObject.Instantiate(PrefabsHolder.GetTextFieldDialogPrefab(), new Vector3(0, 120, -50), Quaternion.identity));
                    textFieldDialog.GetComponent<TextFieldDialog>().Init(new TextFieldDialog.Data()
                    {
                        DialogTitle = Localization.GetText("input_your_friend_code"),
                        PositiveButtonText = Localization.GetText("add_text"),
                        NegativeAction = null,
                        PositiveAction = PlayersPanel.Instance.OnInputFriendCode
                    });
                    // набор друзей. отобразим окошко
                    textFieldDialog.GetComponent<TextFieldDialog>().Show(null);
                }
            }
            else
            {
                // набор закончен. выдадим сообщение
                var data = new MessageBoxPanel.Data()
                {
                    Message = Localization.GetText("friends_limit_text") ,

                    PositiveButtonTitle = Localization.GetText("btn_ok"),
                    PositiveButtonAction = null,
                    CloseButtonAction = null,
                };
                MessageBoxPanel.Create(data);
            }
        }

        void OnFacebookButton(IUIObject btn) {}

        /// <summary>
        /// Opens the platform mail client with a prefilled subject and a body that contains the
        /// player's hex code.
        /// </summary>
        void OnMainButton(IUIObject btn)
        {
            var subject = Uri.EscapeUriString( "Sherlock Holmes Adventure" );

            var myCode = Game.StorageManager.GetUserManager().GetUser(
                Game.StorageManager.GetUserManager().GetPlayerId()
                ).GetHexIdString();
            // The body is already percent-encoded by hand (%20 for spaces, %22 for quotes, %21 for
            // "!"), so it is joined without further escaping.
            var bodyStart = "Enter%20my%20code%20" + myCode;
            var bodyFinish = "%20in%20%22Sherlock%20Holmes%20Adventure%22%20and%20become%20my%20friend%21";
            var body = bodyStart + bodyFinish + "%20https://play.google.com/store/apps/details?id=com.dalsazo.SherlockHolmes";

            Application.OpenURL("mailto://?subject=" + subject + "&body=" + body);
        }

        void OnTwitterButton(IUIObject btn)
        {
            ManualArrow.DestoyAll();
            TwitterController.Instance.PostMessage(GetInviteString());
        }
        
        /// <summary>
        /// Fills the localized invite template's %code% with the player's hex id, like the code
        /// text in Init.
        /// </summary>
        string GetInviteString()
        {
            var str = TextUtils.ReplaceVar(Localization.GetText("facebook_invite"), "%code%",
                NetworkManager.Instance.GetUserManager().GetUser(NetworkManager.Instance .GetUserManager().GetPlayerId()).GetHexIdString());
            return str;
        }
    }
    #endregion
}
