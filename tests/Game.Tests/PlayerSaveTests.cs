/*
 * Checks that player state set in code survives a new start of the program, read back after
 * NewProcess.Restart on the same save folder.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerSaveTests
{
    [Fact]
    public void PlayerStateSavedOnALevelLoadIsThereAfterARestart()
    {
        NewProcess.StartNamedGame();
        int silver = Game.GetPlayerStats().GetSilver();
        Game.GetPlayerStats().AddSilver(250);
        Game.GetInventoryManager().GetToolManager().AddItem("T002", 3);
        // The count is read after adding, since the named start may already hold some of this
        // tool.
        int dynamites = Game.GetInventoryManager().GetToolManager().GetItemCount("T002");
        Game.GetPlayerCollectionManager().AddCollectionElement("CE0003", 1);
        // The map trip loads a level, which is where the state gets saved before the restart reads
        // it.
        NewProcess.GoByTheMap("Hallway2");

        NewProcess.Restart(Application.persistentDataPath);

        Assert.Equal("Holmes", Game.GetPlayerStats().GetName());
        Assert.Equal(silver + 250, Game.GetPlayerStats().GetSilver());
        Assert.Equal(dynamites, Game.GetInventoryManager().GetToolManager().GetItemCount("T002"));
        Assert.True(Game.GetPlayerCollectionManager().HasCollectionElement("CE0003"));
        Assert.Empty(Engine.Errors);
    }
}
