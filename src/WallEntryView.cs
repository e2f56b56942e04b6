/*
 * Renders one wall entry with a delete button. Controls looks up the sender's UserData and sets
 * the message text. For request entries it also fills the wish view and replaces the text with a
 * localized request line built from the item's game id. The delete button works only on the
 * player's own wall, and pressing it passes the entry to NetworkManager.RemoveWallMessage. The
 * outer component keeps the entry so OnEnable can hide the button again.
 */
using System;
using Veltafen.Network;
using UnityEngine;

[AddComponentMenu("Network/Wall/Wall Entry View")]
public class WallEntryView : MonoBehaviour, IGameObject, IDataView<IWallEntry>
{
    [Serializable]
    public class Controls : IViewControls<IWallEntry>
    {
        public WallEntrySenderView senderView;
        public WallEntryWishView wishView;
        public SpriteText message;
        public UIButton deleteButton;

        private IWallEntry data;
        private IGameObject parent;

        public void Init(IWallEntry data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            Veltafen.Data.UserData sender = Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetUser(data.GetSenderId());
            // The sender is resolved through the user manager; if the lookup returns null, the
            // sender view clears itself.
            senderView.Init(sender);

            // Set for every entry type; the request branch below overwrites it.
            this.message.Text = data.GetMessage().GetText();

            switch (data.GetEntryType())
            {
                case EntryType.Message:
                    wishView.Init(null);
                    break;
                case EntryType.Request:
                    // Relies on request entries being RequestWallEntry instances.
                    RequestWallEntry rwe = (RequestWallEntry)data;

                    this.wishView.DeleteRequest(data);
                    
                    this.wishView.Init(new WallEntryWishView.InitData()
                    {
                        EntryId = rwe.GetEntryId(),
                        WallId = rwe.GetWallId(),
                        SenderId = data.GetSenderId(),
                        SenderName = data.GetSenderName(),
                        SenderLevel = data.GetSenderLevel(),
                        SenderAvatar = data.GetSenderAvatar(),
                        Request = new ItemRequest(rwe.GetRequestItem(), rwe.GetStatus())
                    });
                    // In the localized template, %element% is replaced by the localized item name,
                    // whose key is the game id plus _name. For example, a game id of fire gives
                    // the key fire_name.
                    string text = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("s4_give_me_element"), "%element%", Veltafen.DataResources.Localization.GetText(rwe.GetRequestItem().GetGameId() + "_name"));
                    this.message.Text = text;
                    
                    break;
                
                default:
                    break;
            }

            // A wall's id equals its owner's user id, so this is true only on the player's own
            // wall.
            if (data.GetWallId() == Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId())
            {
                deleteButton.gameObject.SetActiveRecursively(true);
                deleteButton.controlIsEnabled = true;
                deleteButton.SetValueChangedDelegate(OnDeleteMessageButton);
            }
            else
            {
                // The button is disabled as well as hidden, so it can't fire for entries on
                // someone else's wall.
                deleteButton.DisableButton();
                deleteButton.gameObject.SetActiveRecursively(false);
            }
        }

        public void DisableDeleteButton()
        {
            deleteButton.DisableButton();
            deleteButton.gameObject.SetActiveRecursively(false);
        }

		public void Reset()
        {
            senderView.ResetView();

            if (wishView.gameObject.active)
                wishView.ResetView();

            this.message.Text = String.Empty;

            // Clearing the delegate keeps a press after reset from deleting the entry shown
            // before.
            deleteButton.SetValueChangedDelegate( null );
        }

        private void OnDeleteMessageButton(IUIObject btn)
        {
            Singleton<NetworkManager>.GetSingleton(false).RemoveWallMessage(data);
        }
    }

    public Controls controls;
    private IWallEntry initData;

    public void Init(IWallEntry data)
    {
        this.initData = data;
        this.controls.Init(data, this);
    }

    void OnEnable()
    {
        // Hides the button again each time the object is enabled, for entries not on the player's
        // wall; nothing happens before Init has set initData.
        if (initData != null && initData.GetWallId() != Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId())
        {
            controls.DisableDeleteButton();
        }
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
