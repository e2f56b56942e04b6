/*
 * Shows a single entry in the Players tab: the user's name, avatar, level and an add-friend
 * button. PlayersPanel calls Init with one user or ResetView to blank the slot. Every UI reference
 * in Controls is optional and is skipped when unassigned. The add button is active only for users
 * who are not yet friends. Pressing it adds the user locally and on the server, updates counters
 * and the tutorial quest, and then reinitializes the whole Players tab.
 */
using UnityEngine;
using Veltafen;
using System;
using Veltafen.Data;
using Veltafen.DataResources;

public class PlayersPanelView : MonoBehaviour, IGameObject, IDataView<UserData>
{
    public Controls controls;

    #region IDataView implementation
    public void Init(UserData data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }
    #endregion

    #region IGameObject implementation
    public GameObject GetGameObject()
    {
        return gameObject;
    }
    #endregion

    [Serializable]
    public class Controls : IViewControls<UserData>
    {
        private UserData data;
        private IGameObject parent;

        public SpriteText userNameText;
        public SpriteBase userIcon;
        public SpriteText userLevel;
        public UIButton addButton;

        /// <summary>
        /// The stored user is what OnAddButton acts on later, so each Init call changes the target
        /// of the button.
        /// </summary>
        public void Init(UserData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // Unity's bool conversion for an object skips any field left unassigned in the
            // inspector, and the same check is made for each element.
            if (userNameText)
            {
                userNameText.Text = data.GetName();
            }            

            if (userIcon)
            {
                userIcon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));                
            }

            if (userLevel)
            {
                userLevel.Text = data.GetLevel().ToString();
            }

            // The button is set up from the friend state at Init time. A user who is already a
            // friend gets a disabled button with no callback.
            if (!NetworkManager.Instance.GetServerUserManager().IsFriend(data.GetId()))
            {
                if (addButton)
                {
		            addButton.controlIsEnabled = true;
                    addButton.SetValueChangedDelegate(OnAddButton);
                }
            }
            else
            {
                if (addButton)
                {
                    addButton.controlIsEnabled = false;
                    addButton.SetValueChangedDelegate(null);
                }
            }
        }

        /// <summary>
        /// Blanks the slot: empty texts, a transparent avatar and a button with no callback, so an
        /// empty view cannot send a friend request.
        /// </summary>
        public void Reset()
        {
            if (userNameText)
            {
                userNameText.Text = string.Empty;
            }

            if (userIcon)
            {
                userIcon.SetTex(TexturesHolder.GetTransparentTexture());
            }

            if (userLevel)
            {
                userLevel.Text = string.Empty;
            }

            if (addButton)
            {
                addButton.controlIsEnabled = false;
                addButton.SetValueChangedDelegate(null);
            }
        }

        /// <summary>
        /// Checks the friend limit first. At or above the maximum, only the limit message is shown.
        /// </summary>
        void OnAddButton(IUIObject btn)
		{
			int friendCount = NetworkManager.Instance.GetServerUserManager().GetFriends().Count;
            if(friendCount < Settings.GetMaxNumberFriends())
			{
				// Checked again on press because the friend state may have changed since Init
				// enabled the button.
				if (!NetworkManager.Instance.GetServerUserManager().IsFriend(data.GetId()))
				{
					NetworkManager.Instance.GetServerUserManager().AddFriendFromRandomUser(data.GetId());
					NetworkManager.Instance.AddFriend(NetworkManager.Instance.GetUserManager().GetPlayerId(), data.GetId());
					Game.GetGameCountersManager().IncreaseCounter("AC_N_FRIENDS", 1);
                    Game.GetQuestManager().CompleteTutorialQuests("FRIENDSHIP");
					// Reinitializes every view from the current random users, so each one checks
					// IsFriend again and sets its button to match.
					PlayersPanel.Instance.Init(NetworkManager.Instance.GetServerUserManager().GetRandomUsers());
				}
			}
			else
			{
				// набор закончен. выдадим сообщение
				var data = new MessageBoxPanel.Data()
				{
					Message = Localization.GetText("friends_limit_text") ,
					
					PositiveButtonTitle = Localization.GetText("btn_ok"),
					PositiveButtonAction = null,
					CloseButtonAction = null,
				};
				MessageBoxPanel.Create(data);
			}
        }
    }
}
