/*
 * Fills the player's own leaderboard row for one location. The existence of a stored record
 * decides what is shown. The count comes from that record, but the name and avatar come from the
 * current player stats. With no record, the row is blanked but still shows the player's avatar.
 */
using UnityEngine;
using VeltaFenDataResources = Veltafen.DataResources;

public class PlayerTopInfo : MonoBehaviour
{
    #region Assets

    [SerializeField]
    private SpriteText countText;
    [SerializeField]
    private SpriteBase userIconSprite;
    [SerializeField]
    private SpriteText userNameText;
    [SerializeField]
    private SpriteText ratingText;
    [SerializeField]
    private SpriteBase medalIcon;

    #endregion

    public void Init(int locationId)
    {
        Veltafen.Data.RecordsManager recordsManager = Game.StorageManager.GetRecordsManager();
        Veltafen.Data.RecordData recordData = recordsManager.GetRecords1(locationId);

        if (recordData != null)
        {
            countText.Text = recordData.GetCount().ToString();

            // The avatar and name come from the player stats, not from the record, so the row
            // always names the current player.
            userIconSprite.SetTex(VeltaFenDataResources.Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));

            userNameText.Text = Game.GetPlayerStats().GetName();

            medalIcon.SetTex(TexturesHolder.GetTransparentTexture());
        }
        else
        {
            // Clear sets the icon to the transparent texture, so the avatar must be set after it
            // or the icon would stay blank.
            Clear();
            userIconSprite.SetTex(VeltaFenDataResources.Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
        }

    }

    private void Clear()
    {
        userNameText.Text = string.Empty;
        userIconSprite.SetTex(TexturesHolder.GetTransparentTexture());
        countText.Text = string.Empty;
        medalIcon.SetTex(TexturesHolder.GetTransparentTexture());
        ratingText.Text = string.Empty;
    }
}
