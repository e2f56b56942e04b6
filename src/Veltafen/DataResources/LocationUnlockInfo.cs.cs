/*
 * Four small value holders attached to a Location: the level and price needed to unlock it,
 * required health per rank, the reward formula, and progress per rank. Both per-rank tables are
 * lists of pairs scanned in order, so the first pair for a rank wins and a missing rank reads as
 * 0.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
    public class LocationUnlockInfo{
        private int minLevel;
        private MoneyType moneyType;
        private int price;

        public LocationUnlockInfo(int minLvl, MoneyType mType, int price)
        {
            this.minLevel = minLvl;
            this.moneyType = mType;
            this.price = price;
        }

        public int GetMinLevel(){
            return minLevel;
        }

        public MoneyType GetMoneyType() {
            return moneyType;
        }

        public int GetPrice() {
            return price;
        }
    }

    public class LocationHealthRequimentsInfo {
        /// <summary>
        /// Because this is a list of pairs rather than a dictionary, duplicate ranks are allowed,
        /// and GetHealth uses the first one.
        /// </summary>
        private List<KeyValuePair<LocationRank, int>> reqs;
        public LocationHealthRequimentsInfo(List<KeyValuePair<LocationRank, int>> reqs) {
            this.reqs = reqs;
        }

        public int GetHealth(LocationRank rank) {
            foreach (KeyValuePair<LocationRank, int> kvp in this.reqs)
            {
                if (kvp.Key == rank)
                {
                    return kvp.Value;
                }
            }
            return 0;
        }
    }

    public class LocationReward {
        private int exp;
        private int silver;

        public LocationReward(int bexp, int bsilver) { 
            this.exp = bexp;
            this.silver = bsilver;
        }

        /// <summary>
        /// Silver rises by one for each step of the rank's integer value: a base of 50 at a rank
        /// whose value is 2 gives 52.
        /// </summary>
        public int GetSilver(LocationRank rank) {
            return silver + (int)rank;
        }

        /// <summary>
        /// Experience rises by five for each step of the rank's integer value: a base of 100 at
        /// rank value 2 gives 110.
        /// </summary>
        public int GetExp(LocationRank rank) {
            return exp + (int)rank*5;
        }
    }

    public class LocationProgress {
        List<KeyValuePair<LocationRank, int>> progressList;
        public LocationProgress(List<KeyValuePair<LocationRank, int>> progress) {
            this.progressList = progress;
        }

        /// <summary>
        /// Uses the same first-match rule as GetHealth; a rank with no pair reads as 0 progress.
        /// </summary>
        public int GetProgress(LocationRank rank) {
            foreach (KeyValuePair<LocationRank, int> kvp in this.progressList)
            {
                if (kvp.Key == rank)
                {
                    return kvp.Value;
                }
            }
            return 0;
        }
    }
}
