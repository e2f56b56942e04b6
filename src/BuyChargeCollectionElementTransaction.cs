/*
 * Opens a buy dialog for a charge collection element and gives it a callback that performs the
 * purchase. When the dialog invokes the callback, it checks the player's balance in the element's
 * currency, deducts the price, adds one item to the inventory's other manager and reports the
 * purchase to two stats singletons. If the balance is too low, it opens the bank instead.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class BuyChargeCollectionElementTransaction : ITransaction<ChargeElementData>
{
	public void Transaction(ChargeElementData product)
	{
		// This runs only when the dialog calls BuyAction, so the balance is read at that moment,
		// not when Transaction is called. A money type other than silver or gold matches neither
		// branch, and nothing happens.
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
