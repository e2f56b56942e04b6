/*
 * Shows one wished item for a friend with its icon and a gift button, and lets the player give one
 * unit of that item after a confirmation dialog. FriendWishFrame.Init hands the data to
 * Controls.Init and attaches three change-listener components, and each of them calls
 * UpdateGiftButton so the button follows the player's current stock. For the five handled info
 * types the button is enabled exactly when the matching store reports a count above zero:
 * collection elements and collections in the player collection manager, charge items in the
 * inventory's other manager, and ingredients in the ingredient manager. Pressing the button checks
 * the same count again and opens a yes/no dialog, whose positive action sends the gift and removes
 * one unit locally.
 */
using Veltafen.DataResources;
using UnityEngine;

public class FriendWishFrame : MonoBehaviour, IGameObject, IDataView<FriendWishFrame.Data>
{
    ///=============================================================================
    /// <summary>
    /// Nested Classes
    /// </summary>
    ///=============================================================================
    public class Data
    {
        /// <summary>
        /// Item shown in the frame. Its info type picks which store UpdateGiftButton and
        /// OnGiftButton consult, and its id is the key for counts, removal and SendGift.
        /// </summary>
        public ICollectionInfo CollectionInfo { get; set; }
        /// <summary>
        /// Passed to SendGift right after the local player's id in every gift action.
        /// </summary>
        public long UserId { get; set; }
    }

    [System.Serializable]
    public class Controls : IViewControls<Data>
    {
        public SpriteBase icon;
        public UIButton giftButton;

        /// <summary>
        /// Set by Init. It stays null before that, which makes UpdateGiftButton do nothing when
        /// OnEnable runs first.
        /// </summary>
        private Data data;
        private IGameObject parent;

        /// <summary>
        /// Called from the owning MonoBehaviour's OnEnable, so the button reflects stock that
        /// changed while the frame was inactive.
        /// </summary>
        public void OnEnable()
        {
            UpdateGiftButton();
        }

        /// <summary>
        /// Sets controlIsEnabled from the current stock count for the item's type, true when the
        /// count is above zero. For example, a collection element with count 2 enables the button
        /// and count 0 disables it. Types outside the five cases reach default and keep whatever
        /// state Init left.
        /// </summary>
        public void UpdateGiftButton()
        {
            if (data != null && data.CollectionInfo != null)
            {
                switch (data.CollectionInfo.GetInfoType())
                {
                    case CollectionInfoType.CollectionElement:
                        {
                            if (Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.CollectionInfo.GetId()) > 0)
                            {
                                giftButton.controlIsEnabled = true;
                            }
                            else
                            {
                                giftButton.controlIsEnabled = false;
                            }
                        }
                        break;
                    case CollectionInfoType.Collection:
                        {
                            if (Game.GetPlayerCollectionManager().GetCollectionsCount(data.CollectionInfo.GetId()) > 0)
                            {
                                giftButton.controlIsEnabled = true;
                            }
                            else
                            {
                                giftButton.controlIsEnabled = false;
                            }
                        }
                        break;
                    // Charge elements and charge story collection elements are both counted in the
                    // inventory's other manager, so this case and the next behave the same.
                    case CollectionInfoType.ChargeElement:
                        {
                            if (Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
                            {
                                giftButton.controlIsEnabled = true;
                            }
                            else
                            {
                                giftButton.controlIsEnabled = false;
                            }
                        }
                        break;
                    case CollectionInfoType.ChargeStoryCollectionElement:
                        {
                            if (Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
                            {
                                giftButton.controlIsEnabled = true;
                            }
                            else
                            {
                                giftButton.controlIsEnabled = false;
                            }
                        }
                        break;
                    // Ingredients are the only type counted in the ingredient manager.
                    case CollectionInfoType.ingredient:
                        {
                            if (Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
                            {
                                giftButton.controlIsEnabled = true;
                            }
                            else
                            {
                                giftButton.controlIsEnabled = false;
                            }
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Stores the data and parent, shows the item texture and wires the click handler. The
        /// button starts enabled when the id is found as a collection element, a collection or an
        /// "other" inventory item; otherwise it starts disabled, with the handler still wired.
        /// </summary>
        public void Init(Data data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // CollectionInfo must be set before Init, since its texture and id are read here
            // without a null check.
            icon.SetTex(data.CollectionInfo.GetTexture());

            if (Game.GetPlayerCollectionManager().HasCollectionElement(data.CollectionInfo.GetId())
             || Game.GetPlayerCollectionManager().HasCollection(data.CollectionInfo.GetId())
             || Game.GetInventoryManager().GetOtherManager().HasItem(data.CollectionInfo.GetId()))
            {
                giftButton.EnableButton(OnGiftButton);
            }
            else
            {
                giftButton.EnableButton(OnGiftButton);
                giftButton.controlIsEnabled = false;
            }
            // Runs after the branch above and recomputes the enabled state per info type, so for
            // the five handled types its result is the one that stands. The branch above only
            // decides the final state for other types.
            UpdateGiftButton();
        }

        /// <summary>
        /// Clears the icon to the transparent texture and disables the button, so the frame can be
        /// filled again by a later Init.
        /// </summary>
        public void Reset()
        {
            icon.SetTex(TexturesHolder.GetTransparentTexture());
            giftButton.DisableButton();
        }

        /// <summary>
        /// Repeats the stock check for the item's type at click time and opens the matching gift
        /// dialog only when the count is above zero. With a zero count or an unhandled type the
        /// click does nothing.
        /// </summary>
        private void OnGiftButton(IUIObject btn)
        {
            if (data.CollectionInfo != null)
            {
                switch (data.CollectionInfo.GetInfoType())
                {
                    case CollectionInfoType.CollectionElement:
                        {
                            if (Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.CollectionInfo.GetId()) > 0)
                            {
                                GiftCollectionElement();
                            }
                        }
                        break;
                    case CollectionInfoType.Collection:
                        {
                            if (Game.GetPlayerCollectionManager().GetCollectionsCount(data.CollectionInfo.GetId()) > 0)
                            {
                                GiftCollection();
                            }
                        }
                        break;
                    case CollectionInfoType.ChargeElement:
                        {
                            if (Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
                            {
                                GiftChargeElement();
                            }
                        }
                        break;
                    case CollectionInfoType.ChargeStoryCollectionElement:
                        {
                            if (Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
                            {
                                GiftChargeStoryCollectionElement();
                            }
                        }
                        break;
                    case CollectionInfoType.ingredient:
                        {
                            if (Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
                            {
                                GiftIngredient();
                            }
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Opens a yes/no dialog with the item's icon. The send-and-remove action runs only if the
        /// player confirms, and the negative button has no action, so closing just dismisses the
        /// dialog.
        /// </summary>
        void GiftCollectionElement()
        {
            System.Action action = delegate()
            {
                // Reachability is checked when the player confirms, not when the dialog opens.
                // When offline, nothing is sent or removed and the HUD shows a connection error.
                if (XCODE.GetSingleton().IsInternetReachable())
                {
                    // Sends a gift of one unit and then removes one collection element from the
                    // local collection, so the local count drops only after SendGift has been
                    // called.
                    NetworkManager.GetSingleton().SendGift(Game.StorageManager.GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
                    Game.GetPlayerCollectionManager().RemoveCollectionElement(data.CollectionInfo.GetId(), 1);
                }
                else
                {
                    HUDPanel.GetSingleton().ShowInternetConnectionError();
                }
            };

            InfoIconDialogYesNo.Data dateSource = new InfoIconDialogYesNo.Data();

            dateSource.Title = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.Message = Localization.GetText("gift_message");
            dateSource.PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.NegativeButtonTitle = Localization.GetText("btn_close");
            dateSource.PositiveAction = action;
            dateSource.NegativeAction = null;
            dateSource.Icon = data.CollectionInfo.GetTexture();

            InfoIconDialogYesNo.Create(dateSource);
        }

        /// <summary>
        /// Same flow as GiftCollectionElement, but the confirmed action removes one whole
        /// collection through RemoveCollection.
        /// </summary>
        void GiftCollection()
        {
            System.Action action = delegate()
            {
                if (XCODE.GetSingleton().IsInternetReachable())
                {
                    NetworkManager.GetSingleton().SendGift(NetworkManager.GetSingleton().GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
                    Game.GetPlayerCollectionManager().RemoveCollection(data.CollectionInfo.GetId(), 1);
                }
                else
                {
                    HUDPanel.GetSingleton().ShowInternetConnectionError();
                }
            };

            InfoIconDialogYesNo.Data dateSource = new InfoIconDialogYesNo.Data();

            dateSource.Title = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.Message = Localization.GetText("gift_message");
            dateSource.PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.NegativeButtonTitle = Localization.GetText("btn_close");
            dateSource.PositiveAction = action;
            dateSource.NegativeAction = null;
            dateSource.Icon = data.CollectionInfo.GetTexture();

            InfoIconDialogYesNo.Create(dateSource);
        }

        /// <summary>
        /// Same dialog flow; on confirm, one unit is removed from the inventory's other manager.
        /// </summary>
        void GiftChargeElement()
        {
            System.Action action = delegate()
            {
                if (XCODE.GetSingleton().IsInternetReachable())
                {
                    NetworkManager.GetSingleton().SendGift(NetworkManager.GetSingleton().GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
                    Game.GetInventoryManager().GetOtherManager().RemoveItem(data.CollectionInfo.GetId(), 1);
                }
                else
                {
                    HUDPanel.GetSingleton().ShowInternetConnectionError();
                }
            };

            InfoIconDialogYesNo.Data dateSource = new InfoIconDialogYesNo.Data();

            dateSource.Title = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.Message = Localization.GetText("gift_message");
            dateSource.PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.NegativeButtonTitle = Localization.GetText("btn_close");
            dateSource.PositiveAction = action;
            dateSource.NegativeAction = null;
            dateSource.Icon = data.CollectionInfo.GetTexture();

            InfoIconDialogYesNo.Create(dateSource);
        }

        /// <summary>
        /// Sends and removes the same way as GiftChargeElement; only the info type that routes the
        /// click here differs.
        /// </summary>
        void GiftChargeStoryCollectionElement()
        {
            System.Action action = delegate()
            {
                if (XCODE.GetSingleton().IsInternetReachable())
                {
                    NetworkManager.GetSingleton().SendGift(NetworkManager.GetSingleton().GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
                    Game.GetInventoryManager().GetOtherManager().RemoveItem(data.CollectionInfo.GetId(), 1);
                }
                else
                {
                    HUDPanel.GetSingleton().ShowInternetConnectionError();
                }
            };

            InfoIconDialogYesNo.Data dateSource = new InfoIconDialogYesNo.Data();

            dateSource.Title = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.Message = Localization.GetText("gift_message");
            dateSource.PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.NegativeButtonTitle = Localization.GetText("btn_close");
            dateSource.PositiveAction = action;
            dateSource.NegativeAction = null;
            dateSource.Icon = data.CollectionInfo.GetTexture();

            InfoIconDialogYesNo.Create(dateSource);
        }

        /// <summary>
        /// Same dialog flow; on confirm, one unit is removed from the ingredient manager.
        /// </summary>
        void GiftIngredient()
        {
            System.Action action = delegate()
            {
                if (XCODE.GetSingleton().IsInternetReachable())
                {
                    NetworkManager.GetSingleton().SendGift(NetworkManager.GetSingleton().GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
                    Game.GetInventoryManager().GetIngredientManager().RemoveItem(data.CollectionInfo.GetId(), 1);
                }
                else
                {
                    HUDPanel.GetSingleton().ShowInternetConnectionError();
                }
            };

            InfoIconDialogYesNo.Data dateSource = new InfoIconDialogYesNo.Data();

            dateSource.Title = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.Message = Localization.GetText("gift_message");
            dateSource.PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton");
            dateSource.NegativeButtonTitle = Localization.GetText("btn_close");
            dateSource.PositiveAction = action;
            dateSource.NegativeAction = null;
            dateSource.Icon = data.CollectionInfo.GetTexture();

            InfoIconDialogYesNo.Create(dateSource);
        }
    }

    ///=============================================================================
    /// <summary>
    /// Data
    /// </summary>
    ///=============================================================================
    public Controls controls;

    ///=============================================================================
    /// <summary>
    /// Handlers
    /// </summary>
    ///=============================================================================
    public void Init(Data data)
    {
        // Passes this component as the parent, so the controls can reach the host game object.
        controls.Init(data, this);

        // Each listener component is added only when absent, so calling Init again on the same
        // object does not attach or register a second handler.
        if (!GetComponent<PlayerInventoryItemsChangedCount>())
        {
            gameObject.AddComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryItemCountChanged);
        }

        if (!GetComponent<PlayerCollectionChangedHandler>())
        {
            gameObject.AddComponent<PlayerCollectionChangedHandler>().RegisterAction(OnPlayerCollectionChangedCount);
        }

        if (!GetComponent<PlayerCollectionElementCountChangedHandler>())
        {
            gameObject.AddComponent<PlayerCollectionElementCountChangedHandler>().RegisterAction(OnPlayerCollectionElementChangedCount);
        }
    }

    /// <summary>
    /// The arguments are ignored; any inventory change triggers a full recompute of the button
    /// state.
    /// </summary>
    private void OnInventoryItemCountChanged(string iid, int cnt, InventoryItemType iType)
    {
        controls.UpdateGiftButton();
    }

    /// <summary>
    /// Ignores which collection changed and by how much, and recomputes the button state like the
    /// other two handlers.
    /// </summary>
    private void OnPlayerCollectionChangedCount(string cid, int cnt)
    {
        controls.UpdateGiftButton();
    }

    private void OnPlayerCollectionElementChangedCount(string ceid, int cnt)
    {
        controls.UpdateGiftButton();
    }

    /// <summary>
    /// Delegates to Controls.Reset. The listener components added by Init are left in place.
    /// </summary>
    public void ResetView()
    {
        controls.Reset();
    }
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Unity calls this whenever the object becomes active, including before Init, where
    /// UpdateGiftButton does nothing because data is still null.
    /// </summary>
    void OnEnable()
    {
        controls.OnEnable();
    }
}
