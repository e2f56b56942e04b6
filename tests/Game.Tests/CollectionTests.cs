/*
 * Plays a collection's cycle on a named game: five elements are added, the collection panel is
 * opened, and charge items are bought in the two views of the charge info panel for 350 silver in
 * all. A second tap on the charge button then gives one C00001. Once the panel closes, taking the
 * reward gives 200 silver and 50 experience.
 */
using UnityEngine;
using Xunit;

public class CollectionTests
{
    private const string AREA = "CollectionPanelNoNetwork(Clone)/collectionList/CollectionAreaContainer(Clone)[1]/area0/";

    [Fact]
    public void ChargeItemsBoughtFromTheInfoChargeAFullCollectionWhoseRewardIsTaken()
    {
        NewProcess.StartNamedGame();
        foreach (string element in new[] { "CE0001", "CE0002", "CE0003", "CE0004", "CE0005" })
            Game.GetPlayerCollectionManager().AddCollectionElement(element, 1);
        Assert.True(Engine.Tap("HudCollections"));
        Engine.Run(1f);

        Assert.True(UnityPlayer.Tap(AREA + "charge/chargeButton"));
        Engine.Run(1f);
        Assert.True(Game.GetWindowState().ExistWindow("CHARGE_ELEMENT_INFO_PANEL"));
        int silver = Game.GetPlayerStats().GetSilver();
        foreach (string view in new[] { "view1", "view2" })
        {
            Assert.True(UnityPlayer.Tap("ChargeElementInfoPanel(Clone)/" + view + "/selectView/chargeBuyPanView/buyButton"));
            Engine.Run(1f);
            // The buy-and-use dialog is bought from only when the tap finds it, and the close
            // tap's result is not checked.
            if (UnityPlayer.Tap("StoreBuyUseDialog(Clone)/buyButton"))
            {
                Engine.Run(1f);
                UnityPlayer.Tap("StoreBuyUseDialog(Clone)/closeButton");
            }
            Engine.Run(1f);
        }
        Assert.Equal(silver - 350, Game.GetPlayerStats().GetSilver());
        Assert.True(UnityPlayer.Tap("ChargeElementInfoPanel(Clone)/closeButton"));
        Engine.Run(1f);

        Assert.True(UnityPlayer.Tap(AREA + "charge/chargeButton"));
        Engine.Run(6f);
        Assert.Equal(1, Game.GetPlayerCollectionManager().GetCollectionsCount("C00001"));
        Assert.True(UnityPlayer.Tap("CollectionPanelNoNetwork(Clone)/closeButton"));
        Engine.Run(3f);
        // Both values are read after the panel closes and before the take, so the asserted
        // differences are the reward alone.
        int exp = Game.GetPlayerStats().GetExp();
        silver = Game.GetPlayerStats().GetSilver();
        Assert.True(Engine.Tap("takeButton"));
        Engine.Run(2f);

        Assert.Equal(silver + 200, Game.GetPlayerStats().GetSilver());
        Assert.Equal(exp + 50, Game.GetPlayerStats().GetExp());
        Assert.Empty(Engine.Errors);
    }
}
