/*
 * Shows one wish request posted on a wall, with the requested item's icon and a gift button. The
 * outer component stays active only while it has data, attaches a completed-status handler to its
 * game object once, and hands the data to Controls. Controls.Init enables the gift button only
 * when the local player owns the item, the wish came from someone else, and the wall manager
 * reports status 1 for this entry. Pressing the button checks the player's stock for that item
 * type. With stock, it opens a confirm dialog whose positive action gives one unit away and marks
 * the entry completed. Without stock, it shows an error message. A matching completed-status
 * notification disables the button and removes the wall entry that was stored through
 * DeleteRequest.
 */
using Veltafen.DataResources;
using UnityEngine;
using Veltafen.Data;
using Veltafen.Network;

[AddComponentMenu("Network/Wall/Wall Entry Wish View")]
public class WallEntryWishView : MonoBehaviour, IGameObject, IDataView<WallEntryWishView.InitData>
{
    /// <summary>
    /// Data for one wish entry. WallId and EntryId identify the entry when completed-status
    /// notifications arrive. SenderId is compared with the local player's id. Request supplies the
    /// game id of the wished item.
    /// </summary>
    public class InitData
    {
        public long EntryId { get; set; }
        public long WallId { get; set; }
        public long SenderId { get; set; }
        public string SenderName { get; set; }
        public int SenderLevel { get; set; }
        public int SenderAvatar { get; set; }
        public IRequest Request { get; set; }
    }

    [System.Serializable]
    public class Controls : IViewControls<InitData>
    {
        /// <summary>
        /// Set only through GetWallEntry, which the outer DeleteRequest calls; DeleteWallMessage
        /// passes this entry on when the matching completion arrives.
        /// </summary>
        private IWallEntry dataIWallEntry;
        public SpriteBase wishIcon;
        public UIButton  giftButton;
        

        private InitData data;
        private IGameObject parent;

        /// <summary>
        /// Notifications can name any wall and entry, so only the pair matching this view's data
        /// acts. The button is disabled before the message is removed, so no second gift can start
        /// for this entry.
        /// </summary>
        public void OnCompletedStatusSetted(long wallId, long entryId)
        {
            if(data != null && data.WallId == wallId && data.EntryId == entryId)
            {
                giftButton.controlIsEnabled = false;
                DeleteWallMessage(dataIWallEntry);
            }
        }
        public void Init(InitData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;
            // The wished item's game id is resolved to collection info; when it is not found, the
            // view is reset to a blank icon and a disabled button.
            ICollectionInfo iCI = Res.GetCollectionDataManager().GetCollectionOrElement(data.Request.GetItem().GetGameId());

            if(iCI != null && data != null) {
                
                long playerId = NetworkManager.GetSingleton().GetUserManager().GetPlayerId();
                bool playerOwnRequestItem = Game.GetPlayer().HasCollectionInfo(iCI.GetId());
                bool wishReceivedFromFriend = data.SenderId != playerId;
                // Only the value 1 from the wall manager lets the button be enabled; any other
                // status keeps it disabled.
                bool requestIntoWall = NetworkManager.GetSingleton().GetWallManager().GetCompletedStatus(data.WallId, data.EntryId) == 1;  

                // Example: the player owns the item, the sender id is 42 and the player id is 7,
                // and the status is 1, so the button is enabled. If the player posted the wish
                // himself, the ids are equal and the button stays disabled.
                if(playerOwnRequestItem && wishReceivedFromFriend && requestIntoWall)
                {
                    giftButton.EnableButton(OnGiftButton);
                }
                else
                {
                    giftButton.DisableButton();
                }
                
                wishIcon.SetTex(iCI.GetTexture());
            }
            else
                Reset();
        }
        /// <summary>
        /// Only stores the entry for the later DeleteWallMessage call; nothing is fetched here.
        /// </summary>
        public void GetWallEntry(IWallEntry wallEntry)
        {
            dataIWallEntry = wallEntry;
        }

        public void DeleteWallMessage(IWallEntry iWE)
        {
            
            NetworkManager.GetSingleton().RemoveWallMessage(iWE);
        }
        /// <summary>
        /// Clearing the delegate as well as disabling the button keeps a reused view from calling
        /// the previous entry's gift handler.
        /// </summary>
        public void Reset()
        {
            wishIcon.SetTex(TexturesHolder.GetTransparentTexture());
            giftButton.SetValueChangedDelegate(null);
            giftButton.controlIsEnabled = false;

        }

        /// <summary>
        /// Resolves the item again through ResUtils. When it is missing, the handler logs an error
        /// and returns without showing a dialog.
        /// </summary>
        private void OnGiftButton(IUIObject btn)
        {
            
            if (data != null)
            {
                string itemId = data.Request.GetItem().GetGameId();
                ICollectionInfo collectionInfo = ResUtils.GetCollectionInfo(itemId);
                long sender = data.SenderId;
                long player = NetworkManager.GetSingleton().GetUserManager().GetPlayerId();

                if(collectionInfo == null)
                {
                    Debug.LogError("Not founded collection info with id: " + itemId);
                    return;
                }

                if (collectionInfo != null)
                {
                    // Each type checks stock in its own place. Charge elements and story
                    // collection elements use the inventory's other-items manager. Collections and
                    // collection elements use the player collection manager. Ingredients use the
                    // ingredient manager. Any other type does nothing.
                    switch (collectionInfo.GetInfoType())
                    {
                        case CollectionInfoType.ChargeElement:
                            if (Game.GetInventoryManager().GetOtherManager().GetItemCount(collectionInfo.GetId()) > 0)
                            {
                                // Runs only when the dialog is confirmed, so stock is taken at
                                // that point, not when the dialog opens. Order: remove one unit,
                                // send it from the player to the wish sender, then mark the entry
                                // completed through NetworkManager and in the wall manager. The
                                // data field is read at confirm time.
                                System.Action<System.Object> positiveAction = (t) =>
                                                                            {
                                                                                Game.GetInventoryManager().GetOtherManager().RemoveItem(collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SendGift(player, sender, collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SetCompletedStatus(data.EntryId);
                                                                                NetworkManager.GetSingleton().GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
                                                                            };

                                // The dialog shows the item's texture and has no negative action,
                                // so declining does nothing.
                                ConfirmDialog.InitData dataSendGift = new ConfirmDialog.InitData()
                                {
                                    DialogTitle = Localization.GetText("send_gift_title"),
                                    DialogText = Localization.GetText("send_gift_request"),
                                    DialogType = ConfirmDialog.DialogType.SendGift,
                                    DialogImage = collectionInfo.GetTexture(),
                                    PositiveAction = positiveAction,
                                    NegativeAction = null
                                };

                                ConfirmDialog.ShowDialog(dataSendGift);
                            }
                            else
                            {
                                // This local named data hides the data field only inside the else
                                // block; the message box has just an OK button with no action.
                                MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                                {
                                    Message = Localization.GetText("you_dont_have_element_error"),
                                    PositiveButtonTitle = Localization.GetText("btn_ok"),
                                    PositiveButtonAction = null,
                                    CloseButtonAction = null
                                };

                                MessageBoxPanel.Create(data);
                            }

                            break;
                        // Same flow as the charge element case, with the stock count read from the
                        // same other-items manager.
                        case CollectionInfoType.ChargeStoryCollectionElement:
                            if (Game.GetInventoryManager().GetOtherManager().GetItemCount(collectionInfo.GetId()) > 0)
                            {
                                System.Action<System.Object> positiveAction = (t) =>
                                {
                                    Game.GetInventoryManager().GetOtherManager().RemoveItem(collectionInfo.GetId(), 1);
                                    NetworkManager.GetSingleton().SendGift(player, sender, collectionInfo.GetId(), 1);
                                    NetworkManager.GetSingleton().SetCompletedStatus(data.EntryId);
                                    NetworkManager.GetSingleton().GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
                                };

                                ConfirmDialog.InitData dataSendGift = new ConfirmDialog.InitData()
                                {
                                    DialogTitle = Localization.GetText("send_gift_title"),
                                    DialogText = Localization.GetText("send_gift_request"),
                                    DialogType = ConfirmDialog.DialogType.SendGift,
                                    DialogImage = collectionInfo.GetTexture(),
                                    PositiveAction = positiveAction,
                                    NegativeAction = null
                                };

                                ConfirmDialog.ShowDialog(dataSendGift);
                            }
                            else
                            {
                                MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                                {
                                    Message = Localization.GetText("you_dont_have_element_error"),
                                    PositiveButtonTitle = Localization.GetText("btn_ok"),
                                    PositiveButtonAction = null,
                                    CloseButtonAction = null
                                };

                                MessageBoxPanel.Create(data);
                            }

                            break;
                        // Ownership here is a yes-or-no check with HasCollection, not a count;
                        // confirming removes one collection.
                        case CollectionInfoType.Collection:
                            if (Game.GetPlayerCollectionManager().HasCollection(collectionInfo.GetId()))
                            {
                                System.Action<System.Object> positiveAction = (t) =>
                                                                            {
                                                                                Game.GetPlayerCollectionManager().RemoveCollection(collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SendGift(player, sender, collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SetCompletedStatus(data.EntryId);
                                                                                NetworkManager.GetSingleton().GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
                                                                            };

                                ConfirmDialog.InitData dataSendGift = new ConfirmDialog.InitData()
                                {
                                    DialogTitle = Localization.GetText("send_gift_title"),
                                    DialogText = Localization.GetText("send_gift_request"),
                                    DialogType = ConfirmDialog.DialogType.SendGift,
                                    DialogImage = collectionInfo.GetTexture(),
                                    PositiveAction = positiveAction,
                                    NegativeAction = null
                                };

                                ConfirmDialog.ShowDialog(dataSendGift);
                            }
                            else
                            {
                                MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                                {
                                    Message = Localization.GetText("you_dont_have_element_error"),
                                    PositiveButtonTitle = Localization.GetText("btn_ok"),
                                    PositiveButtonAction = null,
                                    CloseButtonAction = null
                                };

                                MessageBoxPanel.Create(data);
                            }

                            break;
                        // Uses HasCollectionElement for ownership and RemoveCollectionElement to
                        // take one unit.
                        case CollectionInfoType.CollectionElement:
                            if (Game.GetPlayerCollectionManager().HasCollectionElement(collectionInfo.GetId()))
                            {
                                System.Action<System.Object> positiveAction = (t) =>
                                                                            {
                                                                                Game.GetPlayerCollectionManager().RemoveCollectionElement(collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SendGift(player, sender, collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SetCompletedStatus(data.EntryId);
                                                                                NetworkManager.GetSingleton().GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);

                                                                            };

                                ConfirmDialog.InitData dataSendGift = new ConfirmDialog.InitData()
                                {
                                    DialogTitle = Localization.GetText("send_gift_title"),
                                    DialogText = Localization.GetText("send_gift_request"),
                                    DialogType = ConfirmDialog.DialogType.SendGift,
                                    DialogImage = collectionInfo.GetTexture(),
                                    PositiveAction = positiveAction,
                                    NegativeAction = null
                                };

                                ConfirmDialog.ShowDialog(dataSendGift);
                            }
                            else
                            {
                                MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                                {
                                    Message = Localization.GetText("you_dont_have_element_error"),
                                    PositiveButtonTitle = Localization.GetText("btn_ok"),
                                    PositiveButtonAction = null,
                                    CloseButtonAction = null
                                };

                                MessageBoxPanel.Create(data);
                            }

                            break;
                        // Ingredients are counted and removed through the inventory's ingredient
                        // manager.
                        case CollectionInfoType.ingredient:
                            if (Game.GetInventoryManager().GetIngredientManager().GetItemCount(collectionInfo.GetId()) > 0)
                            {
                                System.Action<System.Object> positiveAction = (t) =>
                                                                            {
                                                                                Game.GetInventoryManager().GetIngredientManager().RemoveItem(collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SendGift(player, sender, collectionInfo.GetId(), 1);
                                                                                NetworkManager.GetSingleton().SetCompletedStatus(data.EntryId);
                                                                                NetworkManager.GetSingleton().GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
                                                                            };

                                ConfirmDialog.InitData dataSendGift = new ConfirmDialog.InitData()
                                {
                                    DialogTitle = Localization.GetText("send_gift_title"),
                                    DialogText = Localization.GetText("send_gift_request"),
                                    DialogType = ConfirmDialog.DialogType.SendGift,
                                    DialogImage = collectionInfo.GetTexture(),
                                    PositiveAction = positiveAction,
                                    NegativeAction = null
                                };

                                ConfirmDialog.ShowDialog(dataSendGift);
                            }
                            else
                            {
                                MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                                {
                                    Message = Localization.GetText("you_dont_have_element_error"),
                                    PositiveButtonTitle = Localization.GetText("btn_ok"),
                                    PositiveButtonAction = null,
                                    CloseButtonAction = null
                                };

                                MessageBoxPanel.Create(data);
                            }

                            break;
                    }
                }
            }
        }
    }

    public Controls controls;

    private InitData data;
    /// <summary>
    /// Null data deactivates the whole object hierarchy and skips the rest, so no handler is added
    /// and Controls is not initialized.
    /// </summary>
    public void Init(InitData data)
    {
        this.data = data;

        if (data == null)
        {
            gameObject.SetActiveRecursively(false);
            return;
        }

        gameObject.SetActiveRecursively(true);

        // The handler is added only when none exists yet, so calling Init again on the same object
        // does not stack registrations.
        if(!GetComponent<RequestCompletedStatusSettedHandler>())
        {
            gameObject.AddComponent<RequestCompletedStatusSettedHandler>().RegisterAction(OnCompletedStatusSetted);
        }

        controls.Init(data, this);

    }
   

    public void ResetView()
    {
        controls.Reset();

    }

    /// <summary>
    /// Only stores the entry; it is removed later, when a completed-status notification matches
    /// this view.
    /// </summary>
    public void DeleteRequest(IWallEntry dataWallEntry) {
        controls.GetWallEntry(dataWallEntry);
    }

    #region IGameObject methods

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    #endregion
    /// <summary>
    /// Keeps a view that was never given data hidden whenever it is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (data == null)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    private void OnCompletedStatusSetted(long wallId, long entryId)
    {
        controls.OnCompletedStatusSetted(wallId, entryId);
    }
}
