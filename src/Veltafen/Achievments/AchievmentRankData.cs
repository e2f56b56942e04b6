/*
 * Describes one rank of an achievement: its index, a count shown in the text, a localization key,
 * its rewards, and the conditions that must all hold to earn it. Achievment.Verify calls
 * VerifyConditions, and the list view reads RankText, Rewards and the counter condition.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace Veltafen.Achievments
{
    public class AchievmentRankData
    {
        int rank;
        int count;
        String rankText;
        List<Reward> rewards;
        List<Condition> conditions;


        public AchievmentRankData(int rank, int count, string rankText, List<Reward> rankRewards, List<Condition> rankConditions)
        {
            this.rank = rank;
           
            this.rankText = rankText;
            this.rewards = rankRewards;
            this.conditions = rankConditions;
            this.count = count;
        }

        /// <summary>
        /// Stops at the first condition that fails; an empty list counts as valid.
        /// </summary>
        public bool VerifyConditions()
        {
            bool isValid = true;

            foreach (Condition cd in conditions)
            {
                if (!cd.IsValid())
                {
                    isValid = false;
                    break;
                }
            }

            return isValid;
        }


        public int Rank
        {
            get
            {
                return rank;
            }
        }

        public List<Reward> Rewards
        {
            get
            {
                return rewards;
            }
        }

        public List<Condition> Conditions
        {
            get
            {
                return conditions;
            }
        }

        public String RankText
        { 
            get {
                // Localizes the key, then passes the localized text, the token %count% and count
                // to ReplaceVar; for example, a count of 10 is given as "10".
                String rt = TextUtils.ReplaceVar(DataResources.Localization.GetText(rankText), "%count%", count.ToString());
                return rt; 
            } 
        }

        /// <summary>
        /// Returns the first condition of type game_counter_var_ge, or null if none exists.
        /// </summary>
        public GameCounterBaseCondition GetGameCounterCondition()
        {
            foreach (Condition con in conditions)
            {
                if (con.GetConditionType() == ConditionType.game_counter_var_ge)
                {
                    return (GameCounterBaseCondition)con;
                }
            }
            return null;
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();

            s.AppendFormat("Rank: {0}", Rank);
            s.AppendLine();
            s.AppendFormat("Text: {0}", RankText);
            s.AppendLine();
            s.AppendLine("========Conditions:");

            foreach (Condition cond in conditions)
            {
                s.AppendLine(cond.ToString());
            }
            s.AppendLine("===================");
            s.AppendLine("========Rewards:");

            foreach (Reward rew in rewards)
            {
                s.AppendLine(rew.ToString());
            }

            s.AppendLine("=================");

            return s.ToString();
        }
    }
}
