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
        NewProcess.Begin();
        UnityPlayer.Boot(Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName()));
        Engine.Run(seconds);
    }

    /// <summary>
    /// A started game whose player went from the map to the main hallway, has a name and has skipped the
    /// tutorial, as the first-start dialogs let them, and took the rewards of the achievement ranks it opened.
    /// </summary>
    public static void StartNamedGame()
    {
        StartGame();
        Engine.Tap("Hallway2");
        Engine.Run(2f);
        Engine.Tap("nameTextField");
        Engine.Step();
        ((UITextField)UIManager.instance.FocusObject).Type("Holmes");
        Engine.Tap("okButton");
        Engine.Run(1f);
        Engine.Tap("skipButton");
        Engine.Run(3f);
        while (Engine.Tap("getRewardButton"))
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

    /// <summary>Finds every object the room's list names, as the player taps them, until the search ends.</summary>
    public static void SearchToTheEnd()
    {
        for (int i = 0; i < 20 && UnityEngine.Object.FindObjectsOfType<SearchableListTextObject>().Length > 0; i++)
        {
            foreach (string item in UnityEngine.Object.FindObjectsOfType<SearchableListTextObject>().Select(t => t.GetComponent<SpriteText>().Text).Where(t => t != "").ToList())
                Engine.Tap(item);
            Engine.Run(2f);
        }
        Engine.Run(3f);
    }
}
