/*
 * Shows the local player's wall: the owner's frame, the messages newest first, write-message and
 * close buttons, and the owner's wishlist. The panel initializes on its first Update by fetching
 * the wall for the current player id. It then registers with any add and delete handlers on the
 * same game object, so new entries go to the top of the list and deleted ones are taken out.
 * MessagesComparer orders entries by message id, largest first.
 */
using System.Collections.Generic;
using Veltafen.Data;
using UnityEngine;
using Veltafen.Network;
using Veltafen.DataResources;

[AddComponentMenu("Network/Wall/Wall Panel")]
public class WallPanel : Singleton<WallPanel>, IGameObject, ITabPanel<Wall>
{
    [System.Serializable]
    public class Controls : IViewControls<Wall>
    {
        public GameObject wallEntryViewPrefab;
        public UIScrollList messagesList;
        public WallPlayerFrame playerFrame;
        public UIButton writeMessageButton;
        public UIButton closeButton;
        public WishlistView wishlistView;

        private Wall data;
        private IGameObject parent;

        /// <summary>
        /// Scans the list for the first item whose WallEntryView matches both the wall id and the
        /// message id; items without that component are skipped. The flag is needed because tmp
        /// still holds the last item scanned when nothing matches, and then nothing is removed.
        /// </summary>
        public void DeleteListEntry(long wallId, long msgId)
        {
            IUIListObject tmp = null;
            bool finded = false;

            for (int i = 0; i < messagesList.Count; i++)
            {
                tmp = messagesList.GetItem(i);

                var wallEntryView = tmp.gameObject.GetComponent<WallEntryView>();
                if (wallEntryView && wallEntryView.GetInitData().GetWallId() == wallId && wallEntryView.GetInitData().GetMessage().GetId() == msgId)
                {
                    finded = true;
                    break;
                }
            }

            if (finded)
            {
                messagesList.RemoveItem(tmp, true);
            }
        }


        public void Init(Wall data, IGameObject parent)
        {
            Debug.Log("Start init wall panel");
            this.data = data;
            this.parent = parent;

            playerFrame.Init(NetworkManager.GetSingleton().GetUserManager().GetUser(data.GetId()));

            Debug.Log("PlayerFrame initialized");

            List<IWallEntry> l = data.GetEntries();

            foreach (var item in l)
            {
                Debug.Log(item.GetMessage().GetId());
            }

            MessagesComparer cmp = new MessagesComparer();

            // Sorted so larger message ids come first; AddWallEntry keeps this order by inserting
            // at index 0.
            l.Sort(cmp);

            foreach (var item in l)
            {
                Debug.Log(item.GetMessage().GetId());
            }

            foreach (IWallEntry item in l)
            {
                Debug.Log(item.GetMessage().GetText());
                
                UserData wallOwner = NetworkManager.GetSingleton().GetUserManager().GetUser(item.GetWallId());
                UserData wallSender = NetworkManager.GetSingleton().GetUserManager().GetUser(item.GetSenderId());

                // An entry is shown only when both its wall owner and its sender are known to the
                // user manager; the rest are skipped silently.
                if (wallOwner != null && wallSender != null)
                {
                    IUIListObject obj = messagesList.CreateItem(wallEntryViewPrefab);
                    obj.gameObject.GetComponent<WallEntryView>().Init(item);
                }
            }

            Debug.Log("message list filled");

            writeMessageButton.SetValueChangedDelegate(OnWriteMessageButton);
            Debug.Log("write message btn handler setted");

            closeButton.SetValueChangedDelegate(OnCloseButton);

            Debug.Log("end init wall panel");



            // The wishlist shown belongs to the wall owner's id, not to each message sender.
            wishlistView.Init(NetworkManager.GetSingleton().GetWishlistManager().GetWishlist(data.GetId()));

        }

        /// <summary>
        /// Inserting at index 0 puts a newly added entry above the older ones, matching the
        /// newest-first sort.
        /// </summary>
        public void AddWallEntry(IWallEntry we)
        {
            IUIListObject obj = messagesList.CreateItem(wallEntryViewPrefab, 0);
            obj.gameObject.GetComponent<WallEntryView>().Init(we);
        }

        /// <summary>
        /// Clears the message list and the player frame only; the wishlist and the button delegates
        /// stay as they are.
        /// </summary>
        public void Reset()
        {
            messagesList.ClearList(true);
            playerFrame.ResetView();
        }
        public void OnWriteMessageButton(IUIObject btn)
        {
            // Each click creates a new send-message panel at a fixed position, addressed to the
            // wall owner.
            GameObject sendMessagePanelObject =
                (GameObject)GameObject.Instantiate(PrefabsHolder.GetSendMessagePanelPrefab(), new Vector3(0, 120, -50), Quaternion.identity);

            sendMessagePanelObject.GetComponent<SendMessagePanel>().Init(NetworkManager.GetSingleton().GetUserManager().GetUser(data.GetId()));
            sendMessagePanelObject.GetComponent<SendMessagePanel>().Show(null);
        }

        private void OnCloseButton(IUIObject btn)
        {
            NetworkPanel.GetSingleton().Hide(null);
        }
    }




    public Controls controls;

    private bool initialized = false;


    private Wall data;
    private WallEntryAddedHandler wallEntryAddedHandler;
    private WallEntryDeletedHandler wallEntryDeletedHandler;

    public void NetworkPanelWasShown()
    {
    }

    /// <summary>
    /// The add and delete handlers are optional components; without them, new or deleted entries do
    /// not change the list until it is rebuilt.
    /// </summary>
    public void Init(Wall data)
    {
        this.data = data;
        controls.Init(data, this);

        wallEntryAddedHandler = GetComponent<WallEntryAddedHandler>();
        if (wallEntryAddedHandler)
        {
            wallEntryAddedHandler.RegisterAction(OnWallEntryAdded, OnWallEntryAddedFail);
        }

        wallEntryDeletedHandler = GetComponent<WallEntryDeletedHandler>();
        if (wallEntryDeletedHandler)
        {
            wallEntryDeletedHandler.RegisterAction(OnWallEntryDeleted, OnWallEntryDeletedFail);
        }
    }


    /// <summary>
    /// Removes all manual arrows every time the panel becomes enabled.
    /// </summary>
    void OnEnable()
    {
        ManualArrow.DestoyAll();
    }

    private void OnWallEntryAdded(IWallEntry we)
    {
        print("WALL ENTRY ADDED !!!!");
        controls.AddWallEntry(we);
    }

    private void OnWallEntryAddedFail()
    {
        print("wall entry deleted fail");
    }

    private void OnWallEntryDeleted(long wall, long msg)
    {
        controls.DeleteListEntry(wall, msg);
    }

    private void OnWallEntryDeletedFail()
    {

    }

    public bool IsInitialized()
    {
        return initialized;
    }

    public void ResetPanel()
    {
        controls.Reset();
    }

    /// <summary>
    /// The flag is set before Init runs, so Init is attempted only once even if it throws.
    /// </summary>
    void Update()
    {
        // initialized is false just when panel is opened first time
        if (!IsInitialized())
        {
            initialized = true;
            Init(NetworkManager.GetSingleton().GetWallManager().GetWall(
                NetworkManager.GetSingleton().GetUserManager().GetPlayerId()));
        }
    }

    #region IGameObject methods

    public GameObject GetGameObject()
    {
        return gameObject;
    }
    /// <summary>
    /// Drops every reference held through controls when the panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("OnDestroy WallPanel");
        controls.wallEntryViewPrefab = null;
        controls.messagesList = null;
        controls.playerFrame = null;
        controls.writeMessageButton = null;
        controls.closeButton = null;
        controls.wishlistView = null;
        controls = null;
    }
    #endregion
}

/// <summary>
/// Nulls sort before non-null entries; otherwise entries are ordered by message id, largest first.
/// Example: for ids 5 and 9, Compare returns 9.CompareTo(5) = 1, so 9 is placed first. The logged
/// value is the ascending comparison, which has the opposite sign to the returned value.
/// </summary>
public class MessagesComparer : IComparer<IWallEntry>
{
    public int Compare(IWallEntry x, IWallEntry y)
    {
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }

            return -1;
        }

        if (y == null)
        {
            return 1;
        }

        Debug.Log("SORTING " + x.GetMessage().GetId() + " & " + y.GetMessage().GetId() + " with result " + x.GetMessage().GetId().CompareTo(y.GetMessage().GetId()));

        return y.GetMessage().GetId().CompareTo(x.GetMessage().GetId());
    }
}
