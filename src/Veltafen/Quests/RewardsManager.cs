/*
 * Keeps a quest's rewards, finds one by type and grants them all.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Veltafen.Quests
{
    
    
    public class RewardsManager
    {
        
        private List<Reward> rewards;

        public RewardsManager(List<Reward> rewards)
        {
            this.rewards = rewards;

        }

        public List<Reward> GetRewards()
        {
            return this.rewards;
        }


        /// <summary>
        /// Returns the first reward of that type in list order, or null when none matches.
        /// </summary>
        public Reward GetReward(RewardType rType)
        {
            foreach(Reward rw in this.rewards)
            {
                if(rw.GetRewardType() == rType) return rw;
            } 
            return null;
        }

        /// <summary>
        /// Processes every reward in list order; nothing here stops repeat calls, so a second call
        /// processes each reward again.
        /// </summary>
        public void Process()
        {
            foreach(Reward rw in this.rewards)
            {
                rw.Process();
            }
        }
    }
}
