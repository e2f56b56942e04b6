/*
 * Sends a gift after the player confirms. Transaction opens a confirmation dialog naming the gift
 * and the receiver; its approval spawns a wait-operation object, attaches a GiftSendedHandler that
 * reports to it, and asks NetworkManager to send the gift. The first callback handed to op.Init
 * lowers the count in GiftFriendsPanel and removes Count units from whichever store matches the
 * element's info type.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class GiftTransaction : ITransaction<GiftTransaction.TransactionData>
{
    public class TransactionData
    {
        public ICollectionInfo Element
        {
            get;
            set;
        }

        public long Sender
        {
            get;
            set;
        }

        public long Receiver
        {
            get;
            set;
        }

        public int Count
        {
            get;
            set;
        }
    }

    public void Transaction(TransactionData product)
    {
        Action<System.Object> approveAction = (t) =>
        {
            GameObject go = (GameObject)GameObject.Instantiate(
                                                PrefabsHolder.GetWaitOperationObjectPrefab(),
                                                StandardPositions.GetCenterVectorOnZ(-50f), Quaternion.identity);

            WaitOperationObject op = go.GetComponent<WaitOperationObject>();

            // The handler is attached before SendGift is called below, so it is in place when a
            // reply arrives; success goes to op.OnSuccess and any int error code to op.OnFail.
            go.AddComponent<GiftSendedHandler>().RegisterAction((GiftSendedHandler.MessageData msgData) =>
                {
                    op.OnSuccess();
                },

                (int code) =>
                {
                    op.OnFail();
                });

            op.Init(() =>
                {
                    // Info types outside the four branches below only lower the panel count and
                    // remove nothing from storage.
                    Singleton<GiftFriendsPanel>.GetSingleton().DecreaseElementCount();

                    // Each info type removes from its own store; story charge elements are kept
                    // in the other inventory as charge elements are.
                    if (product.Element.GetInfoType() == CollectionInfoType.ChargeElement || product.Element.GetInfoType() == CollectionInfoType.ChargeStoryCollectionElement)
                    {
                        Game.GetInventoryManager().GetOtherManager().RemoveItem(product.Element.GetId(), product.Count);
                    }
                    else if (product.Element.GetInfoType() == CollectionInfoType.CollectionElement)
                    {
                        Game.GetPlayerCollectionManager().RemoveCollectionElement(product.Element.GetId(), product.Count);
                    }
                    else if (product.Element.GetInfoType() == CollectionInfoType.Collection)
                    {
                        Game.GetPlayerCollectionManager().RemoveCollection(product.Element.GetId(), product.Count);
                    }
                    else if (product.Element.GetInfoType() == CollectionInfoType.ingredient)
                    {
                        Game.GetInventoryManager().GetIngredientManager().RemoveItem(product.Element.GetId(), product.Count);
                    }
                }, null, null, 30f);

            // Sender, receiver, element id and count go out as given; Count is not checked against
            // the stock here.
            Singleton<NetworkManager>.GetSingleton().SendGift(product.Sender, product.Receiver, product.Element.GetId(), product.Count);
        };

        // With no cancel action, declining the dialog leaves every count unchanged.
        Action<System.Object> cancelAction = null;

        string dialogText = Localization.GetText("send_gift_confirmation_text");
        dialogText = TextUtils.ReplaceVars(dialogText,
                                           new string[] { "%gift%", "%user%" },
                                           new string[] { product.Element.GetName(), Game.StorageManager.GetUserManager().GetUser(product.Receiver).GetName() });

        ConfirmDialog.InitData dialogInitData = new ConfirmDialog.InitData()
        {
            DialogTitle = Localization.GetText("confirmation_text"),
            DialogText = dialogText,
            DialogType = ConfirmDialog.DialogType.SendGift,
            PositiveAction = approveAction,
            NegativeAction = cancelAction,
            DialogImage = product.Element.GetTexture()
        };

        ConfirmDialog.ShowDialog(dialogInitData);
    }
}
