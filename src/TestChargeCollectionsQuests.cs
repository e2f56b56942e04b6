/*
 * Test panel with three stacked buttons for charge collection quests. The first gives the player
 * one of every collection element, and the second puts one of each chargeable object into the
 * other-items inventory. The third forces the quest manager to run the charge collection quests.
 */
using Veltafen.Quests;
using Veltafen.DataResources;
using UnityEngine;

public class TestChargeCollectionsQuests : BaseTest
{
    void AddAllCollectionElements()
    {
        foreach (var element in Res.GetCollectionDataManager().GetAllElements())
        {
            Game.GetPlayerCollectionManager().AddCollectionElement(element.GetId(), 1);
        }
    }

    void AddChargeCollectionElements()
    {
        foreach(var element in  Res.GetStoreResourceManager().GetDiffManager().GetChargeableObjects())
        {
            Game.GetInventoryManager().GetOtherManager().AddItem(element.GetId(),1);
        }
    }

    public override void OnGUI()
    {
        // The buttons sit at y = 10, 70 and 130: a 50 px height plus a 10 px gap.
        if (GUI.Button(new Rect(10, 10, 200, 50), "Add collection elements"))
        {
            AddAllCollectionElements();
        }

        if (GUI.Button(new Rect(10, 70, 200, 50), "Add chargers"))
        {
            AddChargeCollectionElements();
        }

        if (GUI.Button(new Rect(10, 130, 200, 50), "Force run charge quests"))
        {
            Game.GetQuestManager().ForceRunChargeCollectionQuests();
        }
    }
}
