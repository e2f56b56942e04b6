/*
 * Asks for confirmation before using one food item; on approval it removes the item, looks up the
 * food's effect and applies it to the player's stats, and for F0001 also notifies the MQ0008
 * controller.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

public class InventoryFoodUseTransaction : ITransaction<IItem>
{
    public void Transaction(IItem product)
    {
        Action<System.Object> action = (t) =>
        {
            Game.GetInventoryManager().GetFoodManager().RemoveItem(product.GetId(), 1);
            var f = Res.GetStoreResourceManager().GetFoodManager().GetFood(product.GetId());
            
            var f_e = Res.GetEffectsDataManager().GetFoodEffectManager().GetEffect(f.GetEffect());
            // With no effect record it logs and returns; the item removed above stays removed and
            // health is untouched.
            if (f_e == null)
            {
                Debug.LogError("not exist such food effect" + f.GetEffect());
                return;
            }

            // A tag of 0 means the effect adds no maximum health; any other tag is added to it
            // before health is raised by the value.
            if (f_e.GetTag() != 0)
            {
                Game.GetPlayerStats().AddMaxHeathAddition(f_e.GetTag());
            }
            
            Game.GetPlayerStats().AddHealth(f_e.GetValue());

            if (product.GetId() == "F0001")
            {
                Game.GetManualManager().GetMQ0008Controller().UseF0001();
            }
        };

        ConfirmDialog.InitData dialogInitData = new ConfirmDialog.InitData()
        {
            DialogTitle = Localization.GetText("confirmation_text"),
            DialogText = Localization.GetText("do_you_want_use_that_item"),
            PositiveAction = action,
            NegativeAction = null,
            DialogImage = Veltafen.DataResources.Res.GetStoreResourceManager().GetFoodManager().GetFood(product.GetId()).GetTexture(),
            DialogType = ConfirmDialog.DialogType.Use
        };

        ConfirmDialog.ShowDialog(dialogInitData);
    }

}
