/*
 * Pays in gold or silver for a new set of random players. When the balance covers Price, a
 * confirmation dialog opens whose approval deducts the price, shows a wait-operation object tied
 * to a RandomUsersReceivedHandler, asks NetworkManager for new random users and reports the
 * purchase; when it does not, the bank opens instead. The gold and silver branches differ only in
 * currency and in which stats calls they make, and any other MoneyType does nothing.
 */
using Veltafen.DataResources;
using Veltafen.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReloadPlayersTransaction : ITransaction<ReloadPlayersTransaction.ShopInitData>
{
    public class ShopInitData
    {
        public int Price
        {
            get;
            set;
        }

        public MoneyType MoneyType
        {
            get;
            set;
        }
    }

    public void Transaction(ShopInitData product)
    {
        if (product.MoneyType == MoneyType.gold)
        {
            // The balance is checked when the dialog opens; an equal balance passes, so 50 gold
            // buys a reload priced at 50.
            if (Game.GetPlayerStats().GetGold() >= product.Price)
            {
                Action<System.Object> approveAction = (t) =>
                {
                    // The price is taken as soon as the player approves, ahead of the network
                    // request and its result.
                    Game.GetPlayerStats().AddGold(-product.Price);

                    GameObject go = (GameObject)GameObject.Instantiate(
                                                        PrefabsHolder.GetWaitOperationObjectPrefab(),
                                                        new Vector3(0f, 0f, -200f), Quaternion.identity);

                    WaitOperationObject op = go.GetComponent<WaitOperationObject>();

                    // Attached before the request below, so success and failure reach op; the
                    // received list itself is not used here.
                    go.AddComponent<RandomUsersReceivedHandler>().RegisterAction((List<UserData>lst) =>
                        {
                            op.OnSuccess();
                        },

                        () =>
                        {
                            op.OnFail();
                        });

                    op.Init();

                    Singleton<NetworkManager>.GetSingleton().RequestNewRandomUsers();

                    // The gold price goes in the third SendPurchase argument and silver in the
                    // second, as in the silver branch below.
                    Singleton<StatsManager>.GetSingleton().SendPurchase("RELOADP", 0, product.Price);

                    // The player id is cast to int for this report, which names gold as the
                    // currency.
                    Singleton<XCODE>.GetSingleton().SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), "RELOADP", product.Price, "gold");
                };

                ConfirmDialog.InitData dialogInitData = new ConfirmDialog.InitData()
                {
                    DialogTitle = Localization.GetText("reload_players_text"),
                    DialogText = Localization.GetText("do_you_want_reload_players"),
                    PositiveAction = approveAction,
                    NegativeAction = null,
                    DialogImage = null,
                    DialogType = ConfirmDialog.DialogType.Reload
                };

                ConfirmDialog.ShowDialog(dialogInitData);
            }
            else
            {
                // Too little gold skips the dialog entirely and opens the bank.
                Bank.ShowBank();
            }
        }
        else if (product.MoneyType == MoneyType.silver)
        {
            if (Game.GetPlayerStats().GetSilver() >= product.Price)
            {
                Action<System.Object> approveAction = (t) =>
                {
                    Game.GetPlayerStats().AddSilver(-product.Price);

                    GameObject go = (GameObject)GameObject.Instantiate(
                                                        PrefabsHolder.GetWaitOperationObjectPrefab(),
                                                        new Vector3(0f, 0f, -200f), Quaternion.identity);

                    WaitOperationObject op = go.GetComponent<WaitOperationObject>();

                    go.AddComponent<RandomUsersReceivedHandler>().RegisterAction((List<UserData>lst) =>
                    { 
                        op.OnSuccess();
                    },

                    () =>
                    {
                        op.OnFail();
                    });

                    op.Init();

                    Singleton<NetworkManager>.GetSingleton().RequestNewRandomUsers();
                    
                    // Silver fills the second slot and leaves the third at 0.
                    Singleton<StatsManager>.GetSingleton().SendPurchase("RELOADP", product.Price, 0);

                    // Silver purchases use the coins report; the gold branch uses the buxes one.
                    Singleton<XCODE>.GetSingleton().SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), "RELOADP", product.Price, "silver");

                };

                ConfirmDialog.InitData dialogInitData = new ConfirmDialog.InitData()
                {
                    DialogTitle = Localization.GetText("reload_players_text"),
                    DialogText = Localization.GetText("do_you_want_reload_players"),
                    PositiveAction = approveAction,
                    NegativeAction = null,
                    DialogImage = null,
                    DialogType = ConfirmDialog.DialogType.Reload
                };

                ConfirmDialog.ShowDialog(dialogInitData);
            }
            else
            {
                Bank.ShowBank();
            }
        }
    }
}
