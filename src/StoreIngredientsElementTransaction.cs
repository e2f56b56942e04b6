/*
 * Buys ingredients for silver or gold and places them in the inventory's ingredient manager. Each
 * overload wraps the purchase in a callback for the buy dialog. The callback checks the balance in
 * the element's currency, deducts the price, adds one ingredient and reports to the stats
 * singletons, or opens the bank when the balance is too low. The overload with successAction also
 * calls it after a completed purchase and leaves out the store item counter increment.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class StoreIngredientsElementTransaction : ITransaction<IStoreElementData>
{
	public void Transaction(IStoreElementData product)
	{
		// A money type other than silver or gold matches neither branch, so the callback returns
		// without charging, granting or showing the bank.
		Action positiveAction = delegate
		{
			if (product.GetMoneyType() == MoneyType.silver)
			{
				if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
				{
					Game.GetPlayerStats().AddSilver(-product.GetPrice(), false);
					Game.GetInventoryManager().GetIngredientManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), product.GetPrice(), 0);
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
				}
				else
				{
					Bank.ShowBank();
				}
			}
			else if (product.GetMoneyType() == MoneyType.gold)
			{
				// The gold branch follows the same steps as silver but reads and deducts gold, and
				// it reports through the gold slot of SendPurchase: a price of 30 gold gives (id,
				// 0, 30).
				if (Game.GetPlayerStats().GetGold() >= product.GetPrice())
				{
					Game.GetPlayerStats().AddGold(-product.GetPrice(), false);
					Game.GetInventoryManager().GetIngredientManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), 0, product.GetPrice());
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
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
		// The dialog is created only when none with this name is open, so the callback from a call
		// made while one is showing is discarded.
		if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
		{
			StoreBuyUseDialog.Create(initData);
		}
	}

	public void Transaction(IStoreElementData product, Action successAction)
	{
		Action positiveAction = delegate
		{
			if (product.GetMoneyType() == MoneyType.silver)
			{
				if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
				{
					Game.GetPlayerStats().AddSilver(-product.GetPrice(), false);
					Game.GetInventoryManager().GetIngredientManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), product.GetPrice(), 0);
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					if (successAction != null)
					{
						successAction();
					}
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
					Game.GetInventoryManager().GetIngredientManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), 0, product.GetPrice());
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					// successAction may be null. When given, it runs once per completed purchase,
					// after the stats calls.
					if (successAction != null)
					{
						successAction();
					}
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
