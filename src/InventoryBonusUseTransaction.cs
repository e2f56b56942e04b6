/*
 * Asks for confirmation before using a bonus item. On approval it removes one from the bonus
 * inventory, activates the bonus, completes the USE_BONUS tutorial quests and, for BON002 only,
 * passes the bonus's store data to the manual manager; the dialog image comes from that same store
 * data.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class InventoryBonusUseTransaction : ITransaction<IItem>
{

    public void Transaction(IItem product)
    {
        Action<System.Object> action = (t) =>
        {
            // The bonus leaves the inventory before it is activated; a declined dialog runs none
            // of these steps.
            Game.GetInventoryManager().GetBonusManager().RemoveItem(product.GetId(), 1);
            Game.GetActiveBonusManager().AddBonus(product.GetId());

            Game.GetQuestManager().CompleteTutorialQuests("USE_BONUS");

            if (product.GetId() == "BON002")
            {
                Game.GetManualManager().bonus_used(Res.GetStoreResourceManager().GetBonusManager().GetBonus(product.GetId()));
            }
        };

        Debug.Log("Dialog text: " + Localization.GetText("do_you_want_use_that_item"));
        ConfirmDialog.InitData dialogInitData = new ConfirmDialog.InitData()
        {
            DialogTitle = Localization.GetText("confirmation_text"),
            DialogText = Localization.GetText("do_you_want_use_that_item"),
            PositiveAction = action,
            NegativeAction = null,
            DialogImage = Res.GetStoreResourceManager().GetBonusManager().GetBonus(product.GetId()).GetTexture(),
            DialogType = ConfirmDialog.DialogType.Use
        };

        ConfirmDialog.ShowDialog(dialogInitData);
    }
}
