/*
 * Shows the player's current score and, if the player has a top entry for the location, that
 * entry's leaderboard position. Otherwise the position text is left empty.
 */
using UnityEngine;

public class PlayerCurrentScoreView : MonoBehaviour
{
    [SerializeField]
    private SpriteText topText;
    [SerializeField]
    private SpriteText currentScoreText;

    public void Init(Data initData)
    {
        currentScoreText.Text = initData.CurrentScore.ToString();

        TopManager topManager = Game.StorageManager.GetTopManager();

        if (topManager.GetPlayerTopManager().ExistTopForLocation(initData.LocationId))
        {
            TopData data = topManager.GetPlayerTopManager().GetTopForLocation(initData.LocationId);

            topText.Text = data.GetTopPosition().ToString();
        }
        else
        {
            topText.Text = string.Empty;
        }
    }

    /// <summary>
    /// Resets only the score text to "0"; the position text keeps its last value.
    /// </summary>
    public void Reset()
    {
        currentScoreText.Text = "0";
    }

    public class Data
    {
        public int CurrentScore { get; set; }
        public int LocationId { get; set; }
    }
}
