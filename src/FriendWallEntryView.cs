/*
 * Renders one wall entry as a row. The nested Controls holds the serialized child views and fills
 * them from an IWallEntry, while the outer component keeps the entry for GetInitData and forwards
 * Init and ResetView to Controls. The sender's name and avatar come from fields stored on the
 * entry itself, and the text comes from the entry's IMessage. The wish view is given data only for
 * request entries; message entries pass it null.
 */
using System;
using Veltafen.Network;
using UnityEngine;

public class FriendWallEntryView : MonoBehaviour, IGameObject, IDataView<IWallEntry>
{
    [Serializable]
    public class Controls : IViewControls<IWallEntry>
    {
        public WallEntrySenderView senderView;
        public WallEntryWishView wishView;
        public SpriteText message;

        private IWallEntry data;
        private IGameObject parent;

        public void Init(IWallEntry data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            Veltafen.Data.UserData sender = Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetUser(data.GetSenderId());
            // Fills the sender row from the name and avatar cached on the entry rather than from a
            // looked-up user.
            senderView.Init(data);

            switch (data.GetEntryType())
            {
                case EntryType.Message:
                    wishView.Init(null);
                    break;
                case EntryType.Request:
                    // The cast relies on every entry that reports the Request type being a
                    // RequestWallEntry; any other type would throw here.
                    RequestWallEntry rwe = (RequestWallEntry)data;
                    wishView.Init(new WallEntryWishView.InitData()
                    {
                        EntryId = rwe.GetEntryId(),
                        WallId = rwe.GetWallId(),
                        SenderId = data.GetSenderId(),
                        SenderName = data.GetSenderName(),
                        SenderLevel = data.GetSenderLevel(),
                        SenderAvatar = data.GetSenderAvatar(),
                        Request = new ItemRequest(rwe.GetRequestItem(), rwe.GetStatus())
                    });
                    break;
                default:
                    break;
            }

            this.message.Text = data.GetMessage().GetText();
        }
		
		public void Reset()
        {
            senderView.ResetView();

            if (wishView.gameObject.active)
                wishView.ResetView();

            this.message.Text = String.Empty;
        }
    }

    public Controls controls;
    private IWallEntry initData;

    public void Init(IWallEntry data)
    {
        this.initData = data;
        this.controls.Init(data, this);
    }

    public IWallEntry GetInitData()
    {
        return initData;
    }

    public void ResetView()
    {
        this.controls.Reset();
    }

    public GameObject GetGameObject()
    {
        return this.gameObject;
    }
}
