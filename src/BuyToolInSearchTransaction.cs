/*
 * Charges the player for a tool in the currency the tool is priced in, adds it to the tool
 * inventory and reports the purchase. If the balance is too low it opens the bank instead. A
 * product priced in any currency other than gold or silver matches neither branch, so nothing
 * happens.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BuyToolInSearchTransaction : ITransaction<ToolData> {
	
    public void Transaction (ToolData product) {

        if(product.GetMoneyType() == MoneyType.gold) {
            // The check uses >=, so an exact balance is enough: 5 gold buys a 5-gold tool and
            // leaves 0.
            if(Game.GetPlayerStats().GetGold() >= product.GetPrice()) {
                // Paying is done by adding the negated price.
                Game.GetPlayerStats().AddGold(-product.GetPrice());
                Game.GetInventoryManager().GetToolManager().AddItem(product.GetId());
                // The price goes in the third argument for gold and in the second for silver, with
                // zero in the other slot.
                StatsManager.GetSingleton().SendPurchase(product.GetId(), 0, product.GetPrice());
				// The tool-purchase counter is raised only in the gold branch.
				Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_TOOLS_ITEMS", 1);

                // The player id is read from the user manager, so the event is sent only once the
                // player is initialized.
                if (XCODE.GetSingleton() != null && Game.StorageManager.PlayerInitialized())
                {
                    XCODE.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), 
                                                                    product.GetPrice(), product.GetMoneyType().ToString());
                }
            } else {
                Bank.ShowBank();
            }
        } else if(product.GetMoneyType() == MoneyType.silver) {
            if(Game.GetPlayerStats().GetSilver() >= product.GetPrice()) {
                Game.GetPlayerStats().AddSilver(-product.GetPrice());
                Game.GetInventoryManager().GetToolManager().AddItem(product.GetId());
                StatsManager.GetSingleton().SendPurchase(product.GetId(), product.GetPrice(), 0);

                if (XCODE.GetSingleton() != null && Game.StorageManager.PlayerInitialized())
                {
                    XCODE.GetSingleton().SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), 
                                                                    product.GetPrice(), product.GetMoneyType().ToString());
                }
            } else {
                Bank.ShowBank();
            }
        }

    }

}
