/*
 * Shows the player's friends in a scroll list, one FriendViewContainer per friend, and lets the
 * player close the surrounding network panel. The first Update fills the list from the server user
 * manager's friend list and marks the panel initialized. Each later OnEnable clears the list and
 * builds it again, so it shows the current friends. UpdateList removes a single friend's row by
 * id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class defines the friends list panel.
/// </summary>
public class FriendsPanel : Singleton<FriendsPanel>, ITabPanel<List<Veltafen.Data.UserData>>
{
    ///=============================================================================
    /// <summary>
    /// Data
    /// </summary>
    ///=============================================================================
    public GameObject containerPrefab;
    public UIScrollList scrollList;
    public UIButton closePanelButton;

    private bool initialized;

    ///=============================================================================
    /// <summary>
    /// Initialization
    /// </summary>
    ///=============================================================================
    public void Init(List<Veltafen.Data.UserData> data)
    {
        // Appends one row per friend without clearing first, so callers clear the list beforehand
        // to avoid duplicate rows. An empty list adds no rows.
        for (int i = 0; i < data.Count; i++)
        {
            IUIListObject item = scrollList.CreateItem(containerPrefab);
            FriendViewContainer container = item.gameObject.GetComponent<FriendViewContainer>();
            container.Init(data[i]);
        }
        // Scrolls to the item at index 1 once the rows exist.
        scrollList.ScrollToItem(1, 1.0f);

        closePanelButton.EnableButton(OnClosePanelButton);
    }

    public bool IsInitialized()
    {
        return initialized;
    }

    public void ResetPanel()
    {
        scrollList.ClearList(true);
    }

    ///=============================================================================
    /// <summary>
    /// If user press "Close" button at top bar or press back button
    /// </summary>
    ///=============================================================================
    void OnClosePanelButton(IUIObject btn)
    {
        NetworkPanel.GetSingleton().Hide(null);
    }

    void OnEnable()
    {
        ManualArrow.DestoyAll();

        // On the first enable, initialized is still false, so building the list is left to Update.
        // After that, every enable rebuilds the list from fresh server data.
        if (IsInitialized())
        {
            ResetPanel();
            Init(NetworkManager.GetSingleton().GetServerUserManager().GetFriends());
        }

        if (NetworkPanel.GetSingleton().IsVisible())
        {
        }
    }

    void Update()
    {
        if (!IsInitialized())
        {
            // Set before Init, so the list is built once and not on every frame.
            initialized = true;
            Init(NetworkManager.GetSingleton().GetServerUserManager().GetFriends());
        }
    }

    /// <summary>
    /// Linear search for the first row whose data id equals the given id. If none matches, removeId
    /// stays -1 and the list is unchanged.
    /// </summary>
    public void UpdateList(long id)
    {
        int removeId = -1;
        for (int i = 0; i < scrollList.Count; ++i)
        {
            IUIListObject item =scrollList.GetItem(i);
            if (item.gameObject.GetComponent<FriendViewContainer>().GetData().GetId() == id)
            {
                removeId = i;
                break;
            }
        }
        if (removeId >= 0)
        {
            scrollList.RemoveItem(removeId, true);
        }
    }

    /// <summary>
    /// Drops the inspector references when the panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("OnDestroy FriendsPanel");

        containerPrefab = null;
        scrollList = null;
        closePanelButton = null;
    }
}
