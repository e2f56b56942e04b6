/*
 * Shows the silver and experience rewards for a defeated enemy and pays them out when the take
 * button is pressed. Create instantiates the prefab, Init fills the texts from the enemy's reward
 * list, and Show opens the panel over a dark overlay. Init must run first because OnTake pays out
 * from the reward fields it caches. OnTake grants the rewards, raises kill counters and calls
 * Hide. Hide's transition callback releases the window slot and the overlay and destroys the
 * object, and OnDestroy then unloads the prefab.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;


[AddComponentMenu("Game/Panels/Enemy Reward Panel")]
public class EnemyRewardPanel : MonoBehaviour, IPanel, IHudPanel<EnemyData>
{
	public const string PANEL_NAME = "ENEMY_REWARD_PANEL";

	public SpriteText silverCount;
	public SpriteText expCount;
	public UIButton takeButton;
	public SpriteText expModText;
	public SpriteText silverModText;

	private DarkTextureManager dark = new DarkTextureManager();

	/// <summary>
	/// Cached by Init so that OnTake pays out the same reward objects whose counts were displayed.
	/// </summary>
	private SilverReward silverReward;
	private ExpReward expReward;
	private EnemyData enemyData;

	public void Init(EnemyData initData)
	{
		enemyData = initData;

		// Either lookup may yield null when the enemy has no reward of that type, and the matching
		// count label is then left blank instead of showing a number.
		silverReward = initData.GetRewards().GetRewardOfType<SilverReward>(RewardType.silver);
		expReward = initData.GetRewards().GetRewardOfType<ExpReward>(RewardType.exp);

		if (silverReward != null)
		{
			silverCount.Text = silverReward.GetCount().ToString();
		}
		else
		{
			silverCount.Text = string.Empty;
		}

		if (expReward != null)
		{
			expCount.Text = expReward.GetCount().ToString();
		}
		else
		{
			expCount.Text = string.Empty;
		}
		
		// The bonus is the difference between the modified amount and the base amount. A base of
		// 100 raised by GamePlay to 120 gives +20, a base lowered to 90 gives -10, and a missing
		// reward gives 0.
		int expMod = expReward != null ? GamePlay.GetExpBonusModifiedValue(expReward.GetCount()) - expReward.GetCount() : 0;
		int silverMod = silverReward != null ? GamePlay.GetSilverBonusModifiedValue(silverReward.GetCount()) - silverReward.GetCount() : 0;

		if (expMod != 0)
		{
			// The sign is written explicitly and the magnitude is taken with Math.Abs, so -10
			// renders as "-10" without a doubled minus sign.
			expModText.Text = (expMod > 0 ? "+" : "-" ) + Math.Abs(expMod);
			
			if (expMod > 0)
			{
				expModText.SetColor(new Color(18.0f / 255.0f, 57.0f / 255.0f, 18.0f / 255.0f));
			}
			else
			{
				expModText.SetColor(new Color(1.0f, 0.0f, 0.0f));
			}
		}
		else
		{
			expModText.Text = string.Empty;
			// With no bonus line to show, the count label is moved 14 units down into its place.
			// The shift applies to the current position each time Init runs.
			expCount.transform.localPosition = new Vector3(expCount.transform.localPosition.x, expCount.transform.localPosition.y - 14.0f, 
				expCount.transform.localPosition.z);
		}

		if (silverMod != 0)
		{
			if (silverMod > 0)
			{
				silverModText.Text = "+" + Math.Abs(silverMod);
				silverModText.SetColor(new Color(18.0f / 255.0f, 57.0f / 255.0f, 18.0f / 255.0f));
			}
			else
			{
				silverModText.Text = "-" + Math.Abs(silverMod);
				silverModText.SetColor(new Color(1.0f, 0.0f, 0.0f));
			}
		}
		else
		{
			silverModText.Text = string.Empty;
			silverCount.transform.localPosition = new Vector3(silverCount.transform.localPosition.x, silverCount.transform.localPosition.y - 14.0f, 
				silverCount.transform.localPosition.z);
		}
		
		takeButton.SetValueChangedDelegate(OnTake);
	}

	public void Show(Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
		
		// Callback attached to the panel transition so that completeAction runs once the bring-in
		// animation finishes.
		this.Panel().AddTempTransitionDelegate((p, t) =>
		                                              {
													  	if(completeAction != null)
														{
															completeAction();
														}
													  });
		if(SoundManager.GetSingleton())
		{
			SoundManager.GetSingleton().PlayWindowAppear();
		}

		this.Panel().BringInForward();
	}

	public void Hide(Action<object> completeAction)
	{
		// Cleanup waits for the end of the dismiss transition: the window slot and overlay are
		// released, the caller is notified, and then the object is destroyed, which triggers
		// OnDestroy.
		this.Panel().AddTempTransitionDelegate((p, t) => 
		{
			Game.GetWindowState().RemoveWindow(PANEL_NAME);
			dark.Destroy();

			if (completeAction != null)
			{
				completeAction(null);
			}
				
			Destroy(gameObject);
		});
		
		if(SoundManager.GetSingleton())
		{
			SoundManager.GetSingleton().PlayQuestFinish();
		}
		this.Panel().DismissForward();
	}

	private void OnTake(IUIObject btn)
	{
		// Unhooking the button first means further taps during the dismiss animation cannot pay
		// out the rewards a second time.
		takeButton.SetValueChangedDelegate(null);
		// The general kill counter always rises. The switch adds a per-enemy counter only for the
		// four listed ids.
		Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_ENEMIES", 1);
		if (enemyData != null)
		{
			switch (enemyData.GetId())
			{
				case "E0001" :
					Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_E0001", 1);
					if (Game.GetQuestManager().IsRunning("MQ0004"))
					{
						Game.GetManualManager().GetMQ0004Controller().EnemyE0001WasKilled();
					}
					break;
				case "E0002" :
					Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_E0002", 1);
					break;
				case "E0003" :
					Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_E0003", 1);
					break;
					case "E0004" :
					Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_E0004", 1);
					break;
					
			}
		}
		if (silverReward != null)
		{
			Game.GetPlayerStats().AddSilver(silverReward.GetCount(), true);
		}
		else
		{
			Debug.LogError("Silver reward is null in EnemyRewardPanel");
		}

		if (expReward != null)
		{
			Game.GetPlayerStats().AddExp(expReward.GetCount(), true);
		}
		else
		{
			Debug.LogError("Exp reward is null in EnemyRewardPanel");
		}
		
		if (enemyData.GetId() == "E0001")
		{
			MSManager.GetSingleton().GetMS001().KillEnemyOnStage7();
		}
		
		Hide(null);
	}

	public static void Create(EnemyData data)
	{
		// Spawns the prefab at a fixed position (x 0, y 120, z -30) and initialises it before
		// showing it, with no completion callback.
		GameObject enemyRewardPanelObj = ObjectUtils.CreateGameObject(
					PrefabsHolder.GetEnemyRewardPanelPrefab(), 
					0.0f, 120.0f, -30.0f);
			
		enemyRewardPanelObj.GetComponent<EnemyRewardPanel>().Init(data);
		enemyRewardPanelObj.GetComponent<EnemyRewardPanel>().Show(null);
	}

	void OnDestroy()
	{
		silverCount = null;
		expCount = null;
		takeButton = null;
		expModText = null;
		silverModText = null;
		dark = null;
		
		PrefabsHolder.UnloadEnemyRewardPanelPrefab();
	}
}
