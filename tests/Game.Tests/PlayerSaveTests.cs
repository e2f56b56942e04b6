using System.IO;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerSaveTests
{
    /// <summary>
    /// The first scene's objects that InitGame and Load reach, on a fresh engine with its own saves.
    /// </summary>
    private static void StartScene()
    {
        NewProcess.Begin();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Res.LoadResources();
        Engine.CreateSceneObject("SoundManager", typeof(AudioSource), typeof(SoundManager));
        Engine.CreateSceneObject("MusicManager", typeof(AudioSource), typeof(MusicManager));
        Engine.CreateSceneObject("LocalDataManager", typeof(Brimeno.LocalDataManager));
    }

    [Fact]
    public void PlayerStateSurvivesSaveAndRestart()
    {
        StartScene();
        Game.InitGame();
        int silver = Game.GetPlayerStats().GetSilver();
        Game.GetPlayerStats().AddSilver(250);
        Game.GetInventoryManager().GetToolManager().AddItem("T002", 3);
        Game.GetPlayerCollectionManager().AddCollectionElement("CE0003", 1);
        Game.Save();

        Game.InitGame();

        Assert.Equal(silver + 250, Game.GetPlayerStats().GetSilver());
        Assert.Equal(3, Game.GetInventoryManager().GetToolManager().GetItemCount("T002"));
        Assert.True(Game.GetPlayerCollectionManager().HasCollectionElement("CE0003"));
    }
}
