/*
 * Sells store bonus items for silver or gold through the shared buy dialog. Transaction builds a
 * purchase callback that checks and deducts the balance, adds one bonus item, increments the store
 * item and store bonus counters, reports the purchase and notifies the manual manager. The dialog
 * is opened only if none is already showing. QT0001_Transaction instead shows a confirm dialog
 * whose positive action grants the bonus and records counters, stats and the BUY_BONUS tutorial
 * quest.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class StoreBonusElementTransaction : ITransaction<IStoreElementData>
{
	/// <summary>
	/// This grants the bonus through a ConfirmDialog rather than the buy dialog. Its positive
	/// action takes an object argument that it does not use.
	/// </summary>
	private void QT0001_Transaction(IStoreElementData product)
	{
		Action<object> positiveAction = delegate(object t)
		{
			Game.GetInventoryManager().GetBonusManager().AddItem(product.GetId(), 1);
			Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
			Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_BONUSES", 1);
			// The two stats calls are chosen by money type independently. A type that is neither
			// gold nor silver sends no stats but still grants the item, the counters and the
			// tutorial quest.
			if (product.GetMoneyType() == MoneyType.gold)
			{
				Singleton<XCODE>.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
			}
			if (product.GetMoneyType() == MoneyType.silver)
			{
				Singleton<XCODE>.GetSingleton(false).SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
			}
			Game.GetQuestManager().CompleteTutorialQuests("BUY_BONUS");
		};
		ConfirmDialog.InitData initData = new ConfirmDialog.InitData
		{
			DialogTitle = Localization.GetText("confirmation_text"),
			DialogText = Localization.GetText("do_you_want_buy_that_item"),
			PositiveAction = positiveAction,
			NegativeAction = null,
			DialogImage = product.GetTexture(),
			DialogType = ConfirmDialog.DialogType.Buy
		};
		// The dialog is skipped if CONFIRM_DIALOG is already open, so repeated calls do not stack
		// confirmations.
		if (!Game.GetWindowState().ExistWindow("CONFIRM_DIALOG"))
		{
			ConfirmDialog.ShowDialog(initData);
		}
	}

	public void Transaction(IStoreElementData product)
	{
		Action positiveAction = delegate
		{
			if (product.GetMoneyType() == MoneyType.silver)
			{
				// The >= comparison means an exact balance is enough: with 50 silver and a price
				// of 50, the purchase goes through and leaves 0.
				if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
				{
					Game.GetPlayerStats().AddSilver(-product.GetPrice(), false);
					Game.GetInventoryManager().GetBonusManager().AddItem(product.GetId(), 1);
					// SendPurchase takes the silver amount in the second slot and the gold amount
					// in the third, so the silver branch passes (id, price, 0).
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), product.GetPrice(), 0);
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_BONUSES", 1);
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					Game.GetManualManager().bonus_bon002_buyed(product);
				}
				else
				{
					Bank.ShowBank();
				}
			}
			else if (product.GetMoneyType() == MoneyType.gold)
			{
				if (Game.GetPlayerStats().GetGold() >= product.GetPrice())
				{
					Game.GetPlayerStats().AddGold(-product.GetPrice(), false);
					Game.GetInventoryManager().GetBonusManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), 0, product.GetPrice());
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_BONUSES", 1);
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					Game.GetManualManager().bonus_bon002_buyed(product);
				}
				else
				{
					Bank.ShowBank();
				}
			}
		};
		StoreBuyUseDialog.StoreBuyUseDialogData initData = new StoreBuyUseDialog.StoreBuyUseDialogData
		{
			Element = product,
			BuyAction = positiveAction
		};
		if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
		{
			StoreBuyUseDialog.Create(initData);
		}
	}
}
