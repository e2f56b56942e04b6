/*
 * One friend row in the gift panel: it shows the friend's avatar, name and level, and sends one
 * unit of the panel's item to that friend when the row's button is pressed. The button lives on
 * the host game object, which is why UIButton is required there and looked up through parent. On
 * press, the row checks connectivity and the panel's remaining count, attaches or reuses a
 * GiftSendedHandler for the result, and starts a GiftTransaction. Success saves the player's
 * collection and game counters; failure closes the gift panel.
 */
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Network/Gift Friends View")]
[RequireComponent(typeof(UIButton))]
public class GiftFriendsView : MonoBehaviour, IGameObject, IDataView<UserData>
{
    ///=============================================================================
    /// <summary>
    /// Nested Classes
    /// </summary>
    ///=============================================================================
    [System.Serializable]
    public class Controls : BaseViewControls<UserData>
    {
        public SpriteBase icon;
        public SpriteText userName;
        public SpriteText userLevel;

        /// <summary>
        /// One transaction object per row, reused for every press.
        /// </summary>
        private GiftTransaction transaction = new GiftTransaction();

        public override void Init(UserData data, IGameObject parent)
        {
            base.Init(data, parent);

            icon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
            userName.Text = data.GetName();
            userLevel.Text = data.GetLevel().ToString();

            // Without a parent, no click handler is wired, so the row still shows the friend but
            // cannot send.
            if (parent != null)
            {
                UIButton btn = parent.GetGameObject().GetComponent<UIButton>();
                btn.EnableButton(OnGift);
            }
        }

        public override void Reset()
        {
            icon.SetTex(TexturesHolder.GetTransparentTexture());
            userName.Text = userLevel.Text = string.Empty;

            if (parent != null)
            {
                UIButton btn = parent.GetGameObject().GetComponent<UIButton>();
                btn.DisableButton();
            }
        }

        private void OnGift(IUIObject btn)
        {
            if (XCODE.GetSingleton().IsInternetReachable())
            {
                // Reads the remaining count from the gift panel singleton, so that panel must
                // exist while rows can be clicked. With zero left, a message box with only a close
                // button appears instead.
                if (GiftFriendsPanel.GetSingleton().GetData().ElementCount > 0)
                {
                    // The result handler is added once per host object and reused on later
                    // presses.
                    GiftSendedHandler e = parent.GetGameObject().GetComponent<GiftSendedHandler>();
                    if (!e)
                    {
                        e = parent.GetGameObject().AddComponent<GiftSendedHandler>();
                    }
                    e.RegisterAction(OnGiftSended, OnGiftSendedFail);

                    GiftTransaction.TransactionData td = new GiftTransaction.TransactionData();
                    td.Sender = NetworkManager.GetSingleton().GetUserManager().GetPlayerId();
                    td.Receiver = data.GetId();
                    td.Element = GiftFriendsPanel.GetSingleton().GetData().Element;
                    // Each press sends exactly one unit of the panel's element.
                    td.Count = 1;

                    transaction.Transaction(td);
                }
                else
                {
                    MessageBoxPanel.Data boxData = new MessageBoxPanel.Data();

                    boxData.Message = Localization.GetText("OnGift_you_havent_anymore_message_text");
                    boxData.PositiveButtonTitle = Localization.GetText("btn_close");
                    boxData.PositiveButtonAction = null;

                    MessageBoxPanel.Create(boxData);
                }
            }
            else
            {
                HUDPanel.GetSingleton().ShowInternetConnectionError();
            }
        }

        private void OnGiftSended(GiftSendedHandler.MessageData mData)
        {
            // On success, the local collection and the game counters are saved.
            Game.GetPlayerCollectionManager().Save();
            Game.GetPlayer().GetGameCountersManager().Save();
        }

        private void OnGiftSendedFail(int code)
        {
            // Any failure code closes the whole gift panel, which also destroys it, rather than
            // only reporting the error.
            GiftFriendsPanel.GetSingleton().Hide(null);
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
    public void Init(UserData data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
