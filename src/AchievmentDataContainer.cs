/*
 * Fills one row of the achievements list from an Achievment. It sets the icon and name, then shows
 * the description, counter progress and first reward of the next rank not yet opened. Once all
 * five ranks are opened, it shows rank 5 with a full bar and no reward. Init chooses the rank and
 * passes it to InitWithRank, which sets the text and progress bar and then calls InitReward.
 * InitReward looks up the reward's texture in the store resource manager by reward type. After the
 * rank is shown, every medal view receives the same Achievment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Achievments;

/// <summary>
/// Unity adds a UIListItemContainer to the object whenever this component is attached, so the row
/// can sit in a UI list.
/// </summary>
[RequireComponent(typeof(UIListItemContainer))]
public class AchievmentDataContainer : MonoBehaviour, IGameObject, IDataView<Achievment>
{
    /// <summary>
    /// These serialized references are assigned in the inspector, and Init and its helpers use them
    /// without null checks.
    /// </summary>
    [SerializeField]
    SpriteText rankDescriptionText;

    [SerializeField]
    SpriteText rankNameText;

    [SerializeField]
    SpriteText rankProgressText;

    [SerializeField]
    UIProgressBar progress;

    [SerializeField]
    SpriteText rewardCountText;

    [SerializeField]
    SpriteBase achievmentTexture;

    [SerializeField]
    SpriteBase rewardTexture;

    /// <summary>
    /// Init hands each of these views the whole Achievment, so every medal works out its own state
    /// from it.
    /// </summary>
    [SerializeField]
    AchievmentMedalView[] medalViews;

    public void Init(Achievment data)
    {
        achievmentTexture.SetTex(data.Data.Icon);
        rankNameText.Text = data.Data.Name;

        // NextNotOpenedRank is State.Rank + 1. A state rank of 0, with nothing opened, gives 1; a
        // state rank of 5 gives 6.
        int nextNotOpenedRank = data.NextNotOpenedRank;

        // Values 1 to 5 name a rank that can still be earned. For example, a state rank of 2 gives
        // 3, so rank 3's text, counter and reward are shown.
        if (nextNotOpenedRank < 6) //open
        {
            AchievmentRankData ard = data.Data.GetRankData(nextNotOpenedRank);
            InitWithRank(ard, false);
            
        }
        else //closed
        {
            // With all five ranks opened there is no next rank, so rank 5's data is shown in its
            // finished form instead.
            AchievmentRankData ard = data.Data.GetRankData(5);
            InitWithRank(ard, true);
        }

        foreach (AchievmentMedalView amv in medalViews)
        {
            amv.Init(data);
        }
    }


    /// <summary>
    /// Shows a rank either as the target to reach or, when alreadyMax is set, as complete. A null
    /// rankData, meaning the rank index is absent from the data, clears the texts, empties the bar
    /// and hides the reward.
    /// </summary>
    void InitWithRank(AchievmentRankData rankData, Boolean alreadyMax)
    {
        if (rankData != null)
        {
            if (alreadyMax)
            {
                rankDescriptionText.Text = rankData.RankText;
                rankProgressText.Text = string.Empty;
                // A completed achievement shows a full bar and no counter text, and the reward is
                // hidden behind a transparent texture.
                progress.Value = 1;
                rewardCountText.Text = string.Empty;
                rewardTexture.SetTex(TexturesHolder.GetTransparentTexture());
            }
            else
            {
                rankDescriptionText.Text = rankData.RankText;

                // Only the first game_counter_var_ge condition of the rank drives the counter and
                // the bar; any other conditions are not shown.
                GameCounterBaseCondition gcensus = rankData.GetGameCounterCondition();

                if (gcensus != null)
                {
                    // For example, a current count of 3 and a total of 10 give the text "3/10" and
                    // a bar value of 3f / 10f = 0.3. A total of 0 yields an infinite or NaN value
                    // under float division.
                    String progressText = gcensus.GetCurrentCount().ToString() + "/" + gcensus.GetTotalCount();
                    rankProgressText.Text = progressText;

                    float progressValue = ((float)gcensus.GetCurrentCount()) / (float)gcensus.GetTotalCount();
                    progress.Value = progressValue;
                }
                else
                {
                    // A rank without a counter condition logs an error and shows an empty bar, but
                    // its reward is still shown below.
                    Debug.LogError("GameCounterBaseCondition not founded");
                    rankProgressText.Text = string.Empty;
                    progress.Value = 0;
                }

                // The reward is filled only for a rank still being worked on; the completed branch
                // hides it instead.
                InitReward(rankData);
            }
        }
        else
        {
            rankDescriptionText.Text = string.Empty;
            rankProgressText.Text = string.Empty;
            progress.Value = 0;
            InitReward(null);
        }
    }

    /// <summary>
    /// Shows only the first reward of the rank, as "x" plus its count and the matching texture. An
    /// empty reward list, or a lookup that finds nothing, leaves the count text and texture as they
    /// were. A null rank clears both.
    /// </summary>
    void InitReward(AchievmentRankData ard)
    {
        if (ard != null)
        {
            List<Reward> rewards = ard.Rewards;

            if (rewards.Count > 0)
            {
                Reward reward = rewards[0];
                // Each case casts the reward to the subclass that matches its type, then looks up
                // the data for its element id. Reward types with no case leave the view unchanged.
                switch (reward.GetRewardType())
                {
                    case RewardType.food:
                        {
                            FoodReward fr = (FoodReward)reward;
                            String foodId = fr.GetElementId();
                            FoodData foodData = Res.GetStoreResourceManager().GetFoodManager().GetFood(foodId);

                            if (foodData != null)
                            {
                                rewardCountText.Text = "x" + fr.GetCount();
                                rewardTexture.SetTex(foodData.GetTexture());
                            }
                            else
                            {
                                Debug.LogError("food with id: " + foodId + " not founded");
                            }

                            break;
                        }

                    case RewardType.bonus:
                        {
                            BonusReward br = (BonusReward)reward;
                            String bonusId = br.GetElementId();
                            BonusData bonusData = Res.GetStoreResourceManager().GetBonusManager().GetBonus(bonusId);

                            if (bonusData != null)
                            {
                                rewardCountText.Text = "x" + br.GetCount();
                                rewardTexture.SetTex(bonusData.GetTexture());
                            }
                            else
                            {
                                Debug.LogError("bonus with id: " + bonusId + " not founded");
                            }

                            break;
                        }

                    case RewardType.weapon:
                        {
                            WeaponReward wr = (WeaponReward)reward;
                            String weaponId = wr.GetElementId();
                            // Weapons and charges both come from the same GetDiffManager().GetData
                            // lookup, and the result is cast to the concrete data type the case
                            // expects.
                            WeaponData weaponData = (WeaponData)Res.GetStoreResourceManager().GetDiffManager().GetData(weaponId);

                            if (weaponData != null)
                            {
                                rewardCountText.Text = "x" + wr.GetCount();
                                rewardTexture.SetTex(weaponData.GetTexture());
                            }
                            else
                            {
                                Debug.LogError("weapon with id: " + weaponId + " not founded");
                            }

                            break;
                        }

                    case RewardType.charge:
                        {
                            ChargeReward cr = (ChargeReward)reward;
                            String chargeId = cr.GetElementId();
                            ChargeElementData chargeData = (ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData(chargeId);

                            if (chargeData != null)
                            {
                                rewardCountText.Text = "x" + cr.GetCount();
                                rewardTexture.SetTex(chargeData.GetTexture());
                            }
                            else
                            {
                                Debug.LogError("charge data with id: " + chargeId + " not founded");
                            }
                            break;
                        }

                    case RewardType.tool:
                        {
                            ToolReward tr = (ToolReward)reward;
                            String toolId = tr.GetElementId();
                            ToolData toolData = Res.GetStoreResourceManager().GetToolManager().GetTool(toolId);

                            if (toolData != null)
                            {
                                rewardCountText.Text = "x" + tr.GetCount();
                                rewardTexture.SetTex(toolData.GetTexture());
                            }
                            else
                            {
                                Debug.LogError("tool data with id: " + toolId + " not founded");
                            }

                            break;
                        }
                }
            }
        }
        else
        {
            rewardCountText.Text = string.Empty;
            rewardTexture.SetTex(TexturesHolder.GetTransparentTexture());
        }
    }

    /// <summary>
    /// Has no body, so resetting changes nothing; the view only changes when Init is called again.
    /// </summary>
    public void ResetView()
    {

    }

    /// <summary>
    /// Returns the GameObject this component is attached to.
    /// </summary>
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Drops every serialized reference when the row is destroyed; the view must not be used after
    /// this.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("OnDestroy AchievmentDataContainer");
        rankDescriptionText = null;
        rankNameText = null;
        rankProgressText = null;
        progress = null;
        rewardCountText = null;
        achievmentTexture = null; 
        rewardTexture = null;
        medalViews = null;
    }
}
