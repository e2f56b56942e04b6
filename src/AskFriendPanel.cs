/*
 * Builds and runs the modal panel for asking friends about one collection item. Init stores the
 * data and lets Controls fill a scroll list with one AskFriendContainer per group of friends and
 * show the item's icon and name. Show registers the panel in the window state and places a dark
 * backdrop. Hide undoes both only after its dismiss transition, then destroys the panel, so Init
 * should come before Show and Hide ends the panel's life.
 */
using System;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;

/*
 * Ask Friend Panel is used by the player to ask his friends for a
 * collection item.
 */
[RequireComponent(typeof (UIPanel))]
public class AskFriendPanel : Singleton<AskFriendPanel>, IPanel, IGameObject, IHudPanel<AskFriendPanel.InitData>
{
    public const string PANEL_NAME = "ASK_FRIEND_PANEL";
    
    public Controls controls;
    private InitData iData;
    DarkTextureManager dark = new DarkTextureManager();

    /// <summary>
    /// iData is set only by Init, so before Init this returns null.
    /// </summary>
    public ICollectionInfo GetElement()
    {
        if (iData != null)
        {
            return iData.Element;
        }
        return null;
    }

    public void Init(InitData initData)
    {
        iData = initData;
        controls.Init(initData, this);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        // The dark backdrop is placed at the screen centre, one unit further along z than the
        // panel.
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        // The callback is registered before StartTransition below, so completeAction fires once
        // the bring-in transition completes.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            if(completeAction != null){
                completeAction();
            }
        });

        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        }
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        // Window removal, backdrop cleanup, the caller's callback and destruction all wait for the
        // dismiss transition, in that order.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if(completeAction != null){
                completeAction(null);
            }
            Destroy(gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
        }
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public UnityEngine.GameObject GetGameObject()
    {
        return gameObject;
    }
    
    //-----------------------------------------------------
    //INIT DATA
    //-----------------------------------------------------
    public class InitData
    {
        public List<UserData> Friends { get; set; }
        public ICollectionInfo Element { get; set; }
    }

    //-----------------------------------------------------
    //CONTROLS
    //-----------------------------------------------------
    [Serializable]
    public class Controls : BaseViewControls<InitData>
    {
        public GameObject listItemPrefab;
        public UIScrollList scrollList;
        public UIButton closeButton;
        public SpriteBase itemIcon;
        public SpriteText itemName;

        public override void Init(InitData data, IGameObject parent)
        {
            base.Init(data, parent);
            
            // Each group returned by Split(10) becomes one scroll-list item, whose
            // AskFriendContainer shows that group's friends.
            List<List<UserData>> splitData = data.Friends.Split(10);
            Debug.Log("total friends: " + data.Friends.Count);
            Debug.Log("splitted friends: " + splitData.Count);
            foreach (List<UserData> userDatas in splitData)
            {
                IUIListObject item = scrollList.CreateItem(listItemPrefab);
                item.gameObject.GetComponent<AskFriendContainer>().Init(userDatas);	
            }
            
            closeButton.SetValueChangedDelegate(OnClose);

            // Element must be set before Init, since its texture and name are read here without a
            // null check.
            itemIcon.SetTex(data.Element.GetTexture());
            itemName.Text = data.Element.GetName();
        }

        public override void Reset()
        {
            scrollList.ClearList(true);
        }
        
        void OnClose(IUIObject btn)
        {
            // Closing goes through the panel's own Hide, so the window entry and backdrop are
            // cleared the same way as any other dismissal.
            parent.GetGameObject().GetComponent<AskFriendPanel>().Hide(null);
        }
    }
}
