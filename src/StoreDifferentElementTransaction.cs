/*
 * Sells miscellaneous store elements that go into the inventory's other manager, paid in silver or
 * gold. Both overloads build a callback for the buy dialog that checks the balance in the
 * element's currency, deducts the price, adds one item and reports the purchase. When funds are
 * short, the callback falls back to the bank screen. The two-argument overload also runs a
 * caller-supplied success action after a completed purchase, but it does not increase the store
 * item counter that the one-argument overload does.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class StoreDifferentElementTransaction : ITransaction<IStoreElementData>
{
	public void Transaction(IStoreElementData product)
	{
		// product is captured by the closure, so the checks read the balance when the dialog
		// fires, not when Transaction is called.
		Action positiveAction = delegate
		{
			if (product.GetMoneyType() == MoneyType.silver)
			{
				if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
				{
					// Negating the price turns AddSilver into a deduction. The check above keeps
					// the balance from going negative: for example, 120 silver minus a price of 50
					// leaves 70.
					Game.GetPlayerStats().AddSilver(-product.GetPrice(), false);
					Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1);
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
				if (Game.GetPlayerStats().GetGold() >= product.GetPrice())
				{
					Game.GetPlayerStats().AddGold(-product.GetPrice(), false);
					Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1);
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
		// A dialog is opened only when STORE_BUY_USE_DIALOG is absent, so a second call made while
		// one is open is dropped along with its callback.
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
					Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), product.GetPrice(), 0);
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					// successAction is optional. It runs only after the deduction, the grant and
					// the stats calls, and never when the bank is shown instead.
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
					Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1);
					Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), 0, product.GetPrice());
					Singleton<XCODE>.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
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
