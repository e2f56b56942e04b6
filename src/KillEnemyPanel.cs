/*
 * Offers the player a way to kill an enemy by using or buying a weapon item, then hands off to the
 * enemy reward panel. Init stores the enemy, weapon and room data and passes them to the nested
 * Controls, which fills the labels and wires the buttons. Show and Hide run the panel's
 * transitions and register or release its window slot. OnBuyOrUse either spends an owned item or
 * confirms and charges a purchase. It then kills the enemy and opens the reward panel from Hide's
 * completion callback, after this panel is gone.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;
using Veltafen.Quests;

[AddComponentMenu("Game/Panels/Kill Enemy Panel")]
public class KillEnemyPanel : Singleton<KillEnemyPanel>, IPanel, IGameObject, IHudPanel<KillEnemyPanel.InitData>
{
	public const string PANEL_NAME = "KILL_ENEMY_PANEL";

	public Controls controls;

	private InitData initData;

	private DarkTextureManager dark = new DarkTextureManager();

	public InitData GetInitData()
	{
		return initData;
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}


	public void Init(InitData initData)
	{
		this.initData = initData;

		controls.Init(initData, this);
	}

	public void Show(Action completeAction)
	{
		Game.GetWindowState().AddWindow(PANEL_NAME);

		// The overlay is placed at screen centre at a fixed depth of -34.
		dark.Create(StandardPositions.GetCenterVectorOnZ(-34.0f));
		
		// Runs when the bring-in transition completes. For enemy E0001 it also adds the guide
		// arrow, but only while quest MQ0004 is both running and accepted.
		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => 
		                                                  	{
		                                                  		if (completeAction != null)
		                                                  		{
		                                                  			completeAction();
		                                                  		}

																	if (initData.Enemy.GetId() == "E0001")
																	{
																		Quest q = Game.GetQuestManager().GetQuest("MQ0004");
																		if (q.IsRunning() && q.GetState().IsAccepted())
																		{
																			Game.GetManualManager().GetMQ0004Controller().CreateArrowOnEnemyKillPanel();
																		}
																	}
															});

        if(SoundManager.GetSingleton())
        {
            SoundManager.GetSingleton().PlayWindowAppear();
        }
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	/// <summary>
	/// The completion callback receives null and runs after this panel's window has been removed,
	/// so a panel opened from it registers its window after that removal.
	/// </summary>
	public void Hide(Action<object> completeAction = null)
	{
		GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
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
            SoundManager.GetSingleton().PlayWindowDisappear();
        }

		// The E0001 guide arrow is removed right away, before the dismiss transition starts,
		// instead of in the deferred callback.
		if (initData.Enemy.GetId() == "E0001")
		{
			Game.GetManualManager().GetMQ0004Controller().DestroyArrowOnEnemyKillPanel();
		}

		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	void OnDestroy()
	{
		// Clears each Controls reference and then the holder itself, and unloads the shared
		// prefab. Hide's callback destroys the object, which leads here.
		controls.buyAndUseButton = null;
		controls.closeBigButton = null;
		controls.enemyDescription = null;
		controls.closeSmallButton = null;
		controls.enemyIcon = null;
		controls.enemyName = null;
		controls.moneyIcon = null;
		controls.price = null;
		controls.weaponIcon = null;
		controls.weaponName = null;
		controls = null;
		
		PrefabsHolder.UnloadKillEnemyPanelPrefab();
	}




	/// <summary>
	/// Data passed to Init: the enemy to kill, the weapon item that kills it, and the room the
	/// enemy is in, which KillEnemy needs.
	/// </summary>
	public class InitData
	{
		public EnemyData Enemy {get; set;}
		public DifferentData Weapon {get; set;}
		public int RoomId {get; set;}
	}


	[Serializable]
	public class Controls : BaseViewControls<InitData>
	{
		public SpriteText enemyName;
		public SpriteBase enemyIcon;
		public SpriteText enemyDescription;

		public SpriteBase weaponIcon;
		public SpriteText weaponName;

		public SpriteBase moneyIcon;
		public SpriteText price;

		public UIButton buyAndUseButton;
		public UIButton closeBigButton;
		public UIButton closeSmallButton;

		/// <summary>
		/// Ownership of the weapon item decides the layout. An owned item shows no price, a
		/// transparent money icon and the kill label. Otherwise the panel shows the price with a
		/// gold or silver icon and the buy label. Both layouts share OnBuyOrUse, which checks
		/// ownership again at click time.
		/// </summary>
		public override void Init(InitData data, IGameObject parent)
		{
			base.Init (data, parent);

			enemyName.Text = data.Enemy.GetName();
			enemyIcon.SetTex(data.Enemy.GetPanelTexture());
			enemyDescription.Text = data.Enemy.GetDescription();

			weaponIcon.SetTex(data.Weapon.GetTexture());
			weaponName.Text = data.Weapon.GetName();

			if (Game.GetInventoryManager().GetOtherManager().HasItem(data.Weapon.GetId()))
			{
				price.Text = string.Empty;
				moneyIcon.SetTex(TexturesHolder.GetTransparentTexture());
				buyAndUseButton.Text = Localization.GetText("Loc_KillEnPanel_killButton");
				buyAndUseButton.SetValueChangedDelegate(OnBuyOrUse);
			}
			else
			{
				price.Text = data.Weapon.GetPrice().ToString();

				if (data.Weapon.GetMoneyType() == MoneyType.gold)
				{
					moneyIcon.SetTex(TexturesHolder.GetGoldTexture());
				}
				else
				{
					moneyIcon.SetTex(TexturesHolder.GetSilverTexture());
				}
				
				buyAndUseButton.Text = Localization.GetText("Loc_KillEnPanel_buyButton");
				buyAndUseButton.SetValueChangedDelegate(OnBuyOrUse);
			}
			
			closeBigButton.SetValueChangedDelegate(OnClose);
			closeSmallButton.SetValueChangedDelegate(OnClose);
		}

		public override void Reset()
		{
		}

		private void OnClose(IUIObject btn)
		{
			// Closes through the owning panel, found on the parent game object, and passes no
			// callback.
			parent.GetGameObject().GetComponent<KillEnemyPanel>().Hide();
		}

		private void OnBuyOrUse(IUIObject btn)
		{
			if (data.Enemy.GetId() == "E0001")
			{
				Game.GetManualManager().GetMQ0004Controller().DestroyArrowOnEnemyKillPanel();
			}

			// An owned item is spent with no confirmation. One unit is removed, the enemy in that
			// room is killed, and the reward panel is created only after this panel has finished
			// hiding.
			if (Game.GetInventoryManager().GetOtherManager().HasItem(data.Weapon.GetId()))
			{
				Game.GetInventoryManager().GetOtherManager().RemoveItem(data.Weapon.GetId(), 1);

				EnemyManager.GetSingleton().KillEnemy(data.Enemy.GetId(), data.RoomId);
				
				parent.GetGameObject().GetComponent<KillEnemyPanel>().Hide(
					t => EnemyRewardPanel.Create(data.Enemy));
			}
			else
			{
				// Runs only if the player confirms. Balances are checked at that moment, not when
				// the panel was filled.
				Action<object> yesProcess = t =>
				{
					if (data.Weapon.GetMoneyType() == MoneyType.gold)
					{
						// Example: with a price of 50 gold and 40 in stock, the bank opens and
						// nothing is charged. With 60 in stock, the price is subtracted by adding
						// its negative, leaving 10.
						if (Game.GetPlayerStats().GetGold() >= data.Weapon.GetPrice())
						{
							Game.GetPlayerStats().AddGold(-data.Weapon.GetPrice(), false);

							// Purchase statistics use the player id cast to int and the money
							// type's enum name.
							XCODE.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), data.Weapon.GetId(), 
							                                               data.Weapon.GetPrice(), data.Weapon.GetMoneyType().ToString());

							EnemyManager.GetSingleton().KillEnemy(data.Enemy.GetId(), data.RoomId);

							parent.GetGameObject().GetComponent<KillEnemyPanel>().Hide(
								te => EnemyRewardPanel.Create(data.Enemy));
							
						}
						else
						{
							Bank.ShowBank();
						}
					}
					else if (data.Weapon.GetMoneyType() == MoneyType.silver)
					{
						// The silver path mirrors the gold one, using the silver balance and coin
						// statistics. A weapon with any other money type makes the confirm action
						// do nothing.
						if (Game.GetPlayerStats().GetSilver() >= data.Weapon.GetPrice())
						{
							Game.GetPlayerStats().AddSilver(-data.Weapon.GetPrice(), false);
							
							XCODE.GetSingleton().SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), data.Weapon.GetId(), 
							                                               data.Weapon.GetPrice(), data.Weapon.GetMoneyType().ToString());

							EnemyManager.GetSingleton().KillEnemy(data.Enemy.GetId(), data.RoomId);
							
							parent.GetGameObject().GetComponent<KillEnemyPanel>().Hide(
								te => EnemyRewardPanel.Create(data.Enemy));
						}
						else
						{
							Bank.ShowBank();
						}
					}
				};

				// No action is attached to declining the dialog.
				ConfirmDialog.InitData confirmData = new ConfirmDialog.InitData 
				{ 
					DialogTitle = Localization.GetText("buy_and_kill_confirm_title"),
					DialogText = Localization.GetText("buy_and_kill_confirm_text"),
					DialogType = ConfirmDialog.DialogType.Buy,
					DialogImage = data.Weapon.GetTexture(),
					PositiveAction = yesProcess,
					NegativeAction = null
				};

				ConfirmDialog.ShowDialog(confirmData);
			}
		}
	}
}
