using System.Linq;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a new start of the program gives the game: a fresh engine and the game's static state as it is
/// before anything runs (the "only once" flags of its persistent objects, the storage and save caches).
/// </summary>
public static class NewProcess
{
    public static void Begin()
    {
        Engine.Reset();
        // The engine's chances (an enemy, a patient, a drop) repeat from run to run.
        UnityEngine.Random.seed = 1;
        foreach (Type t in typeof(Game).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == typeof(bool) && (f.Name == "started" || f.Name == "created" || f.Name == "initialized") && !f.IsInitOnly && !f.IsLiteral)
                    f.SetValue(null, false);
        typeof(Game).GetField("storageManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(SaveManager).GetField("settings", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    /// <summary>
    /// The game started as the player starts it, on saves of its own, and run for some seconds.
    /// </summary>
    public static void StartGame(float seconds = 3f)
    {
        Restart(Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName()));
    }

    /// <summary>A new start of the program on the given save folder.</summary>
    public static void Restart(string savePath)
    {
        NewProcess.Begin();
        UnityPlayer.Boot(savePath);
        Engine.Run(3f);
    }

    /// <summary>
    /// A started game whose player went from the map to the main hallway, has a name and has skipped the
    /// tutorial, as the first-start dialogs let them, and took the rewards of the achievement ranks it opened.
    /// </summary>
    public static void StartNamedGame()
    {
        StartGameAndTypeTheName();
        Engine.Tap("skipButton");
        Engine.Run(1f);
        TakeRankRewards();
    }

    /// <summary>A started game whose player went from the map to the main hallway and gave the name Holmes.</summary>
    public static void StartGameAndTypeTheName()
    {
        StartGame();
        Engine.Tap("Hallway2");
        Engine.Run(2f);
        Engine.Tap("nameTextField");
        Engine.Step();
        ((UITextField)UIManager.instance.FocusObject).Type("Holmes");
        Engine.Tap("okButton");
        Engine.Run(1f);
    }

    /// <summary>Takes the rewards of the achievement ranks that opened, as the player does.</summary>
    public static void TakeRankRewards()
    {
        Engine.Run(2f);
        while (Engine.Tap("getRewardButton"))
            Engine.Run(1f);
    }

    /// <summary>A named game whose player went the way (places, then the room) and entered the opened room.</summary>
    public static void EnterRoom(params string[] way)
    {
        StartNamedGame();
        foreach (string place in way)
        {
            Engine.Tap(place);
            Engine.Run(2f);
            TakeRankRewards();
        }
        Engine.Tap("openedRoomButton");
        Engine.Run(3f);
    }

    public static void EnterRoom9()
    {
        EnterRoom("Room9");
    }

    /// <summary>Taps every object of the room that is to be found (as `screen` lists them) until the search ends.</summary>
    public static void SearchToTheEnd()
    {
        for (int i = 0; i < 20 && SceneUtils.ExistObjectOfType<SearchManager>(); i++)
        {
            foreach (string item in UnityEngine.Object.FindObjectsOfType<SearchableObject>().Where(o => o.IsActive()).Select(o => o.name).ToList())
                Engine.Tap(item);
            Engine.Run(2f);
        }
        Engine.Run(3f);
    }

    /// <summary>
    /// Closes what opens by itself as the player would (rank rewards, level-up, discount, started quests,
    /// story dialogs, the mini-story's thoughts, notes and items) until no window is left.
    /// </summary>
    public static void CloseWindows()
    {
        string[] closers = { "getRewardButton", "acceptButton", "takeButton", "LevelUpPanel/closeButton", "DiscountPanel/closeButton", "QuestDialogPanel/skipButton",
            "DailyBonusPanel/closeButton", "MSPlayerMindPanel/closeButton", "NotePanel/closeButton", "MSItemPanel/closeButton" };
        for (int i = 0; i < 30; i++)
        {
            bool tapped = false;
            foreach (string closer in closers)
                if (UnityPlayer.Tap(closer))
                {
                    tapped = true;
                    Engine.Run(1f);
                }
            Engine.Run(1f);
            if (!tapped && !Game.GetWindowState().ExistWindows())
                return;
        }
    }

    /// <summary>Goes to the place by the map, as the HUD's map button and a way there do.</summary>
    public static void GoByTheMap(string place)
    {
        ArriveByTheMap(place);
        CloseWindows();
    }

    /// <summary>Goes to the place by the map and leaves open what opens there.</summary>
    public static void ArriveByTheMap(string place)
    {
        UnityPlayer.Tap("Map");
        Engine.Run(2f);
        UnityPlayer.Tap(place);
        Engine.Run(3f);
    }

    /// <summary>From the main hallway: enters room 9, searches it to the end and comes back through the exit panel.</summary>
    public static void SearchRoom9()
    {
        SearchRoom("Room9");
    }

    /// <summary>
    /// From a place with a way to the room: enters it (opening it first where it is closed), searches it to the
    /// end and comes back through the exit panel.
    /// </summary>
    public static void SearchRoom(string room)
    {
        UnityPlayer.Tap(room);
        Engine.Run(1f);
        UnityPlayer.Tap("closedRoomButton");
        Engine.Run(1f);
        UnityPlayer.Tap("openedRoomButton");
        Engine.Run(3f);
        SearchToTheEnd();
        UnityPlayer.Tap("closeBigButton");
        Engine.Run(3f);
        CloseWindows();
    }

    /// <summary>Plays with the game server stand-in on the settings' address, which stops afterwards.</summary>
    public static void WithServer(System.Action play)
    {
        var server = new GameServer();
        server.Start(CrSettings.ServerUrl);
        try
        {
            play();
        }
        finally
        {
            server.Stop();
        }
    }
}
