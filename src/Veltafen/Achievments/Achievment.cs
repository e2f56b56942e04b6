/*
 * Pairs the fixed data of one achievement with the player's state for it. Verify checks the
 * conditions of the next rank and, if they hold, moves the state up one rank. It then reports
 * progress to Game Center when the achievement is registered there, resets the achievement's
 * counter, and sends a rank-changed message. The state must be set with SetState before
 * NextNotOpenedRank or Verify are used.
 */
using UnityEngine;

namespace Veltafen.Achievments
{
    public class Achievment
    {
        AchievmentData achievmentData;
        AchievmentState achievmentState;

        public Achievment(AchievmentData aData)
        {
            achievmentData = aData;
        }

        public void SetState(AchievmentState state)
        {
            achievmentState = state;
        }

        public AchievmentData Data
        {
            get { return achievmentData; }
        }

        public AchievmentState State
        {
            get { return achievmentState; }
        }

        /// <summary>
        /// For example, a state rank of 0 gives 1 and a state rank of 5 gives 6, which lies past
        /// the last rank.
        /// </summary>
        public int NextNotOpenedRank
        {
            get { return achievmentState.Rank + 1; }
        }

        public void ResetState()
        {
            if (achievmentState != null)
            {
                achievmentState.ResetRank();
            }
        }

        /// <summary>
        /// Rises by at most one rank per call. Once the state rank is 5, nextRank is 6 and nothing
        /// happens.
        /// </summary>
        public void Verify()
        {
            int nextRank = achievmentState.Rank + 1;

            if (nextRank <= 5 && achievmentData.VerifyRank(nextRank))
            {
                Debug.Log("conditions for rank: " + nextRank.ToString() + " valid for achievmnet: " + achievmentData.Id);
                achievmentState.SetRank(nextRank);

                if (Game.GetGameCenterManager().HasAchievment(achievmentData.Id))
                {
                    // Ranks map to progress as follows: rank 1 reports 33, rank 2 reports 66, and
                    // rank 3 or higher reports 100.
                    if (achievmentState.Rank == 1)
                    {
                        Game.GetGameCenterManager().ReportProgress(achievmentData.Id, 33f);
                    }
                    else if (achievmentState.Rank == 2)
                    {
                        Game.GetGameCenterManager().ReportProgress(achievmentData.Id, 66f);
                    }
                    else if (achievmentState.Rank > 2)
                    {
                        Game.GetGameCenterManager().ReportProgress(achievmentData.Id, 100f);
                    }
                }

                Game.GetAchievmentManager().ResetAchievmentCounter(achievmentData.Id);
                // The message carries the old rank (new rank minus one) and the new rank.
                MessageSender.SendAchievmentRankChangedMessage(achievmentData.Id, achievmentState.Rank - 1, achievmentState.Rank);
            }
        }
    }
}
