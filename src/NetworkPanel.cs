/*
 * Shows a social panel with Wall, Friends and Players tabs. Create opens it only when no other
 * window is open and the device is an iPhone player with a reachable network and an initialized
 * player. Load then locks input and waits for two replies in turn: first a random user list, then
 * the player's own wall. Only after both arrive is the panel prefab instantiated and shown, and
 * the requested tab is opened ten frames after the show transition ends. While it is open, a
 * coroutine checks the connection every second and closes the panel if it is lost. Hide destroys
 * the panel, so each opening builds a fresh instance.
 */
using System;
using Veltafen;
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;


/// <summary>
/// Класс панели сети
/// </summary>
[AddComponentMenu("Network/Network Panel")]
[RequireComponent(typeof(UIPanel))]
public class NetworkPanel : Singleton<NetworkPanel>, IPanel, IHudPanel<object>
{
	/// <summary>
	/// OpenTab maps each of these values to one of the three serialized tab toggles.
	/// </summary>
	public enum OpenedTab
	{
		Wall,
		Friends,
		Players
	}

    public const string PANEL_NAME = "NETWORK_PANEL";
	public WallPanel wallPanel;
    /// <summary>
    /// The dimming overlay is created in Show and destroyed in the hide-transition callback.
    /// </summary>
    private DarkTextureManager dark = new DarkTextureManager();
    /// <summary>
    /// Becomes true only when the show transition finishes, and false only when the hide transition
    /// finishes. It is not set as soon as Show or Hide is called.
    /// </summary>
    private bool visible;

    [SerializeField] private UIPanelTab wallTab;
    [SerializeField] private UIPanelTab friendsTab;
    [SerializeField] private UIPanelTab playersTab;
    private OpenedTab currentOpenedTab = OpenedTab.Wall;

    public NetworkPanel()
    {
    }

    public bool IsVisible()
    {
        return visible;
    }

    /// <summary>
    /// Changes only the recorded tab and leaves the tab toggles alone. OpenTab updates both.
    /// </summary>
    public void SetCurrentOpenedTab(OpenedTab tab)
    {
        currentOpenedTab = tab;
    }

    public void OpenTab(OpenedTab tab)
    {
        Debug.Log("opened tab: " + tab);
        // A value outside the three cases changes neither the recorded tab nor any toggle.
        switch (tab)
        {
            case OpenedTab.Wall:
                currentOpenedTab = OpenedTab.Wall;
                wallTab.Value = true;
                break;
            case OpenedTab.Friends:
                currentOpenedTab = OpenedTab.Friends;
                friendsTab.Value = true;
                break;
            case OpenedTab.Players:
                currentOpenedTab = OpenedTab.Players;
                playersTab.Value = true;
                break;
        }
    }



    #region IPanel implementation
    public void Init(object initData)
    {
    }

    /// <summary>
    /// Registers the window at once, but runs the caller's callback and the follow-up work only
    /// when the "Bring In Forward" transition completes.
    /// </summary>
    public void Show(Action completeAction = null)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);

		// The overlay sits one unit further along z than the panel, so it is drawn behind it.
		dark.Create(new Vector3(0, 0, transform.position.z + 1));
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }

            visible = true;            
            // DontRequireReceiver keeps this from logging an error when no component on the wall
            // panel handles the message.
            wallPanel.gameObject.SendMessage("NetworkPanelWasShown", SendMessageOptions.DontRequireReceiver);

            // If the player has not entered a name yet, the name dialog is scheduled 0.3 seconds
            // after the panel finishes appearing.
            if (!LocalSaver.IsNameTyped())
            {
                Singleton<GameController>.GetSingleton().Execute(() => InputNameDialogNew.Create(), 0.3f );
            }

            Debug.Log("called of twitter and fb manuals");
        });

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayPanelAppear();
        }
        GetComponent<UIPanel>().StartTransition("Bring In Forward");

		// Starts the once-per-second connection polling for as long as this panel exists.
		StartCoroutine(_VerifyNetConnection());
    }
		
	/// <summary>
	/// Sound and transition start immediately. Window removal, overlay cleanup, the callback
	/// (always given null), memory unload and destruction of the panel all wait for "Dismiss
	/// Forward" to finish.
	/// </summary>
	public void Hide(Action<object> completeAction)
	{
		StopCoroutine("_VerifyNetConnection");

        ManualArrow.DestroyArrow(112);
        ManualArrow.DestroyArrow(113);

		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
		{
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();
			if (completeAction != null)
			{
				completeAction(null);
			}
			visible = false;

			MemoryManager.Instance.Unload();
			// Destroying the object makes the panel single-use; the next Create goes through Load
			// and instantiates it again.
			Destroy(gameObject);
		});

		if (SoundManager.Instance)
		{
			SoundManager.Instance.PlayPanelDisappear();
		}
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	#endregion

	#region Cleanup
	private void OnDestroy()
	{
        Debug.Log("OnDestroy NetworkPanel");
		dark = null;
		wallPanel = null;
		wallTab = null;
		friendsTab = null;
		playersTab = null;
		// Releases the prefab held by PrefabsHolder; Load asks for it again each time it
		// instantiates the panel.
		PrefabsHolder.UnloadNetworkPanelPrefab();
	}
	#endregion

    /// <summary>
    /// Waits one second before each check, so the first check happens one second after Show. The
    /// reachability test runs only on the iPhone player platform.
    /// </summary>
    private System.Collections.IEnumerator _VerifyNetConnection()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!XCODE.Instance.IsInternetReachable())
                {
                    NetworkPanel.Instance.Hide(null);
                    HUDPanel.Instance.ShowInternetConnectionError(); 
                }
            }
        }
    }

	/// <summary>
	/// Returns at once if any window is already open.
	/// </summary>
	public static void Create(OpenedTab tab)
	{
        if (Game.GetWindowState().ExistWindows())
        { 
            return;
        }
		// The switch has only the iPhone case, so on any other platform Create does nothing.
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
        {
            if (XCODE.Instance.IsInternetReachable() && NetworkManager.Instance.PlayerInitialized())
            {
                print("internet reachable ok");
                Load(tab);
            }
            else
            {
                var data = new MessageBoxPanel.Data
                {
                    Message = Localization.GetText("verify_internet_connection"),
                    PositiveButtonTitle = Localization.GetText("btn_close"),
                    PositiveButtonAction = null
                };
                MessageBoxPanel.Create(data);
            }
        }
        break;
			
		}
	}
   
	/// <summary>
	/// Input stays locked from here until the wait object reports success, failure or its 30-second
	/// timeout.
	/// </summary>
	private static void Load(OpenedTab tab)
    {
        Game.GetGameState().SetInputLocked(true);
		
		// объект, отвечающий за событие окончания операции ожидания
        Action operationComplete = delegate
		{
            Game.GetGameState().SetInputLocked(false);

            // Checked again because another window may have opened while the replies were awaited.
            // In that case input is unlocked but no panel is created.
            if (!Game.GetWindowState().ExistWindows())
            {
                // Spawned far off screen at y = 5000, then moved to (0, 120, -30) in the delayed
                // callback, after the requested tab has been opened.
                GameObject netGameObject = (GameObject)(GameObject.Instantiate(PrefabsHolder.GetNetworkPanelPrefab(), new Vector3(0, 5000, -30), Quaternion.identity));
                netGameObject.GetComponent<NetworkPanel>().Init(null);
                netGameObject.GetComponent<NetworkPanel>().Show(delegate() 
                {
                    Singleton<GameController>.GetSingleton().ExecuteAfterFrames(delegate()
                    {
                        Singleton<NetworkPanel>.GetSingleton().OpenTab(tab);
                        Singleton<NetworkPanel>.GetSingleton().transform.localPosition = new Vector3(0, 120, -30);
                    }, 10);
                });
            }
        };

        // создаем панельку ожидания
        GameObject waitOp = (GameObject)(GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -100), Quaternion.identity));

        // операция окончена тогда, когда пришла наша стена
        waitOp.AddComponent<WallReceivedHandler>().RegisterAction(delegate(Wall wall)
        {
            // A wall that arrives for any other id counts as failure, not as a reason to keep
            // waiting.
            if (wall.GetId() == Singleton<NetworkManager>.GetSingleton().GetUserManager().GetPlayerId())
            {
                waitOp.GetComponent<WaitOperationObject>().OnSuccess();
            }
            else
            {
                waitOp.GetComponent<WaitOperationObject>().OnFail();   
            }
        }, delegate()
        {
            waitOp.GetComponent<WaitOperationObject>().OnFail();
        });

        // после получения списка пользователей запрашиваем нашу стену
        waitOp.AddComponent<RandomUsersReceivedHandler>().RegisterAction(delegate(System.Collections.Generic.List<UserData> lst)
        {
            // Second step of the chain: once any user list arrives, the player's own wall is
            // requested.
            Singleton<NetworkManager>.GetSingleton().ReadWall(Singleton<NetworkManager>.GetSingleton().GetUserManager().GetPlayerId());
        }, delegate()
        {
            waitOp.GetComponent<WaitOperationObject>().OnFail();
        });

        // инициализация
        waitOp.GetComponent<WaitOperationObject>().Init(operationComplete, delegate
        {
            Debug.Log("fail operation");
            Game.GetGameState().SetInputLocked(false);
        }
        , delegate
        {
            Debug.Log("timeout operation");
            Game.GetGameState().SetInputLocked(false);
        }, 30f);

        // запрашиваем новый список пользователей
        NetworkManager.Instance.GetRandomUsers();              
	}
}
