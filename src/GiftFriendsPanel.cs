/*
 * Modal panel that lets the player pick friends to receive a given collection item, showing the
 * item's icon and name above a scrollable list of friends. Init stores the InitData and builds
 * rows through Controls. Show and Hide drive the UIPanel transitions, register the panel in the
 * game's window state, and create or remove a dark backdrop. Other code reads the stored data
 * through the singleton's GetData, and DecreaseElementCount lowers the remaining count.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Network/Gift Friends Panel")]
public class GiftFriendsPanel : Singleton<GiftFriendsPanel>, IPanel, IGameObject, IHudPanel<GiftFriendsPanel.InitData>
{
    /// <summary>
    /// Key used to add and remove this panel in the window state, so Show and Hide must use the
    /// same name.
    /// </summary>
    public const string PANEL_NAME = "GIFT_FRIENDS_PANEL";

    public class InitData
    {
        public List<Veltafen.Data.UserData> Friends { get; set; }
        public ICollectionInfo Element { get; set; }
        public int ElementCount { get; set; }
    }

    [System.Serializable]
    public class Controls : BaseViewControls<InitData>
    {
        public GameObject listItemPrefab;
        public UIScrollList list;
        public UIButton closeButton;
        public SpriteBase itemIcon;
        public SpriteText itemName;

        public override void Init(InitData data, IGameObject parent)
        {
            base.Init(data, parent);
            // Friends are grouped by Split(10), and each row's GiftFriendsContainer is initialized
            // with one whole group rather than a single friend.
            List<List<Veltafen.Data.UserData>> datas = data.Friends.Split(10);
            for (int i = 0; i < datas.Count; i++)
            {
                IUIListObject item = list.CreateItem(listItemPrefab);
                item.gameObject.GetComponent<GiftFriendsContainer>().Init(datas[i]);
            }
            closeButton.EnableButton(OnClose);

            // Element must be non-null, because its texture and name fill the header.
            itemIcon.SetTex(data.Element.GetTexture());
            itemName.Text = data.Element.GetName();
        }

        public override void Reset()
        {
            list.ClearList(true);
        }

        private void OnClose(IUIObject btn)
        {
            // Finds the panel through the parent's game object and hides it, which also destroys
            // it once the transition ends.
            parent.GetGameObject().GetComponent<GiftFriendsPanel>().Hide(null);
        }
    }

    ///=============================================================================
    /// <summary>
    /// Data
    /// </summary>
    ///=============================================================================
    public Controls controls;
    private InitData iData;

    private DarkTextureManager dark = new DarkTextureManager();

    ///=============================================================================
    /// <summary>
    /// Accessors
    /// </summary>
    ///=============================================================================
    public InitData GetData()
    {
        return iData;
    }

    ///=============================================================================
    /// <summary>
    /// Initialization
    /// </summary>
    ///=============================================================================
    public void Init(InitData initData)
    {
        iData = initData;
        controls.Init(iData, this);
    }

    ///=============================================================================
    /// <summary>
    /// IPanel Overrides
    /// </summary>
    ///=============================================================================
    public void Show(System.Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        // The backdrop is placed one unit further along z than the panel.
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
        // The completion callback runs when the bring-in transition finishes, not when Show
        // returns.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => { if (completeAction != null) completeAction(); });
        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton().PlayPanelAppear();
        }
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(System.Action<object> completeAction)
    {
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if (completeAction != null) completeAction(null);

            // The game object is destroyed after the dismiss transition, so a hidden panel cannot
            // be shown again.
            Destroy(gameObject);
        });
        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton().PlayPanelDisappear();
        }
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Lowers the remaining count by one and clamps it at zero, so a count of 0 stays 0 rather than
    /// becoming -1.
    /// </summary>
    public void DecreaseElementCount()
    {
        iData.ElementCount--;
        if (iData.ElementCount < 0) iData.ElementCount = 0;
        Debug.Log(iData.ElementCount);
    }
}
