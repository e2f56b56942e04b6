/*
 * Fills a leaderboard panel for one location with a player count, an avatar and a user name, or
 * blanks it when no all-users top entry exists for that location. The all-users top list decides
 * whether anything is shown. CrSettings.EnableNetworkFeature then picks the source of the values:
 * the top entry when it is off, or the first stored record for the location when it is on. Clear
 * puts a localized connection message in place of the values.
 */
using Veltafen.DataResources;

using UnityEngine;

public class AllTopInfo : MonoBehaviour
{
    #region Assets

    [SerializeField]
    private SpriteText countText;

    [SerializeField]
    private SpriteText headText;

    [SerializeField]
    private SpriteText verifyMessageText;

    [SerializeField]
    private SpriteBase userIconSprite;

    [SerializeField]
    private SpriteText userNameText;

    [SerializeField]
    private SpriteBase medalIcon;

    #endregion

    /// <summary>
    /// A filled panel gets an empty verify message, and a blank one gets the connection message.
    /// Neither branch changes headText or medalIcon; only Clear touches them.
    /// </summary>
    public void Init(int locationId)
    {
        Veltafen.Data.RecordsManager recordsManager = Game.StorageManager.GetRecordsManager();

        TopManager topManager = Game.StorageManager.GetTopManager();

        if (topManager.GetAllUsersTopManager().ExistTopForLocation(locationId))
        {
            if (!CrSettings.EnableNetworkFeature)
            {
                TopData data = topManager.GetAllUsersTopManager().GetTopForLocation(locationId);

                countText.Text = data.GetUserCount().ToString();

                userIconSprite.SetTex(Res.GetAvaManager().GetTexture(data.GetUserAvatar()));

                userNameText.Text = data.GetUserName();
            }
            else
            {
                Veltafen.Data.RecordData recordData = recordsManager.GetRecords1(locationId);

                countText.Text = recordData.GetCount().ToString();

                userIconSprite.SetTex(Res.GetAvaManager().GetTexture(recordData.GetUserAvatar()));

                userNameText.Text = recordData.GetUserName();
            }

            verifyMessageText.Text = string.Empty;
        }
        else
        {
            Clear();
        }
    }

    private void Clear()
    {
        // Only this path sets the "verify_internet_connection" text. It also swaps both sprites
        // for the transparent texture, so no icon from an earlier location stays on screen.
        verifyMessageText.Text = Localization.GetText("verify_internet_connection");

        headText.Text = string.Empty;
        userNameText.Text = string.Empty;

        userIconSprite.SetTex(TexturesHolder.GetTransparentTexture());

        medalIcon.SetTex(TexturesHolder.GetTransparentTexture());

        countText.Text = string.Empty;
    }
}
