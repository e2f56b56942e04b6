// The start of the game here. It does what the Unity player does and nothing else: creates the objects of
// the first scene, creates on each level load what that scene holds that the game looks up, and runs frames.
// Engine scenes are not written; the objects come from the game's own classes and data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;

public static class UnityPlayer
{
    public const string FIRST_SCENE = "LoaderScene";

    /// <summary>
    /// The objects of the first scene: the game controller, the managers the game looks up there, and the
    /// persistent managers that keep themselves across levels.
    /// </summary>
    private static readonly string[][] firstScene =
    {
        new[] { "HUDPanel", ".: UIPanel reversedTransitions=true PlayerStatsChangedHandler GameStateChangedHandler RoomWillBeChangedHandler HUDPanel",
                "playerHealth: SpriteText NumberText", "playerSilver: SpriteText NumberText", "playerGold: SpriteText NumberText", "playerExp: SpriteText NumberText" },
        new[] { "GameController", ".: PlayerCollectionElementAddedHandler PlayerStatsChangedHandler GameController" },
        new[] { "SoundManager", ".: AudioSource SoundManager" },
        new[] { "MusicManager", ".: AudioSource MusicManager" },
        new[] { "XCODE", ".: XCODE" },
        new[] { "MemoryManager", ".: MemoryManager" },
        new[] { "EnemyManager", ".: EnemyManager" },
        new[] { "PatientManager", ".: PatientManager" },
        new[] { "MSManager", ".: MSManager" },
        new[] { "GameStateAgent", ".: GameStateAgent" },
        new[] { "GameStoreManager", ".: GameStoreManager" },
        new[] { "DiscountController", ".: DiscountController", "discountIcon: UIPanel hidden=true DiscountNotifierPanel", "discountIcon/btnAction: UIButton LoopPulse" },
        new[] { "HotOfferController", ".: HotOfferController" },
        new[] { "FirstPurchaseBonusController", ".: FirstPurchaseBonusController", "notifierIcon: UIPanel hidden=true FirstPurchaseBonusNotifier", "notifierIcon/btnAction: UIButton LoopPulse" },
        new[] { "BankBonusController", ".: BankBonusController" },
        new[] { "DailyBonusController", ".: DailyBonusController" },
        new[] { "HourBonusNotifier", ".: HourBonusNotifier" },
        new[] { "StatsManager", ".: StatsManager" },
        new[] { "ReviewManager", ".: ReviewManager" },
        new[] { "QuestDialogController", ".: QuestCompletedHandler QuestDialogController" },
        new[] { "SideQuestCompletedController", ".: SideQuestCompletedController" },
        new[] { "QuestTargetManager", ".: QuestTargetManager" },
        new[] { "QuestListPanel", ".: QuestListPanel", "questListController: QuestCompletedHandler QuestStartedHandler QuestAcceptedStateChangedHandler QuestResettedHandler StartedQuestListController listItemPrefab=Prefabs/StartQuestListItem" },
        new[] { "AchievmentRewardController", ".: AchievmentRewardController" },
        new[] { "ActiveBuffsPanel", ".: ActiveBuffsPanel" },
        new[] { "ActiveEnemiesPanel", ".: ActiveEnemiesPanel" },
        new[] { "IAManager", ".: IAManager" },
        new[] { "StockManager", ".: StockManager" },
        new[] { "NotificationManager", ".: NotificationManager" },
        new[] { "ScreenShotController", ".: ScreenShotController" },
        new[] { "PushController", ".: PushController" },
        new[] { "TwitterController", ".: TwitterController" },
        new[] { "ServerGiftManager", ".: ServerGiftManager" },
        new[] { "FacebookSceneManager", ".: FacebookSceneManager" },
        new[] { "HealthToolsNotifier", ".: HealthToolsNotifier",
                "healthIcon: UIPanel hidden=true HealthToolsNotifierIconPanel", "healthIcon/btnAction: UIButton LoopPulse",
                "toolsIcon: UIPanel hidden=true HealthToolsNotifierIconPanel", "toolsIcon/btnAction: UIButton LoopPulse" },
        new[] { "Cheets", ".: Cheets" },
    };

    /// <summary>
    /// Starts the game as the player does: the first scene is loaded and its objects wake.
    /// </summary>
    public static void Boot(string savePath)
    {
        Application.persistentDataPath = savePath;
        // The game's build is the Android one (IAManager's Google Play billing).
        Application.platform = RuntimePlatform.Android;
        Engine.NetworkReachable = ServerAnswers;
        // The project's own layer: what the pinch camera sees and taps (its rays use the mask 256).
        LayerMask.Layers["Pinch"] = 8;
        Engine.LevelLoading -= OnLevelLoading;
        Engine.LevelLoading += OnLevelLoading;
        Application.LoadLevel(FIRST_SCENE);
        Engine.Step();
    }

    /// <summary>
    /// The network counts as reachable while the game server of the settings takes connections.
    /// </summary>
    private static bool ServerAnswers()
    {
        try
        {
            Uri server = new Uri(CrSettings.ServerUrl);
            using (var client = new System.Net.Sockets.TcpClient())
                return client.ConnectAsync(server.Host, server.Port).Wait(200) && client.Connected;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static void OnLevelLoading(string scene)
    {
        // Every scene has its camera, which also takes the player's taps.
        Engine.CreateSceneView("MainCamera", ".: Camera InputManager");
        if (scene == FIRST_SCENE)
        {
            Engine.CreateSceneObject("SceneManager", typeof(SceneManager));
            Engine.CreateSceneView("StorageManager", ".: ExistUserHandler " + (CrSettings.EnableNetworkFeature ? "NetworkManager" : "LocalDataManager"));
            foreach (string[] view in firstScene)
                Engine.CreateSceneView(view[0], view.Skip(1).ToArray());
            if (CrSettings.EnableCheets)
                Engine.CreateSceneView("GameConsole1", ".: GameConsole1");
            return;
        }
        Location location = Res.GetLocationManager().GetLocations().FirstOrDefault(l => l.GetScene() == scene);
        Engine.CreateSceneView("SceneManager", ".: SceneManager sceneId=" + (location == null ? 0 : location.GetId()));
        Engine.CreateSceneView("PinchCamera", ".: Camera PinchCamera");
        if (location == null)
            return;
        if (location.GetLocationType() == LocationType.search)
        {
            CreateSearchRoom(location);
            return;
        }
        // A way to each linked place: a room's marker opens its enter panel (on the map, the room's name
        // pointer with its lock), any other goes there.
        bool map = location.GetLocationType() == LocationType.root;
        foreach (int linked in location.GetLinkedLocations())
        {
            bool room = Res.GetLocationManager().GetLocationType(linked) == LocationType.search;
            string way = Res.GetLocationManager().GetScene(linked);
            if (room && map)
                Engine.CreateSceneView(way, ".: BoxCollider RoomStateChangedHandler MapRoomNamePointer locationId=" + linked +
                    " locationNameText=name lockTex=lock (layer:8)", "name: SpriteText", "lock: PackedSprite");
            else
                Engine.CreateSceneView(way, ".: BoxCollider InputHandler " +
                    (room ? "SearchRoomMarker locationId=" : "ExitMarker exitToRoomId=") + linked + " (layer:8)");
        }
        // The main hallway holds the mini-story's items.
        if (location.GetId() == 2)
            foreach (string item in new[] { "MS001_Symbol", "MS001_Ampul", "MS001_Note" })
                Engine.CreateSceneView(item, ".: PackedSprite BoxCollider InputHandler " + item + " (layer:8)");
    }

    /// <summary>
    /// A search room holds one searchable object for each entry of the game's search data, the list of
    /// what to find, the timer, the tool buttons and the way out.
    /// </summary>
    private static void CreateSearchRoom(Location location)
    {
        var data = new System.Xml.XmlDocument();
        data.LoadXml(((TextAsset)Resources.Load("Data/search_objects", typeof(TextAsset))).text);
        // Each object is named by what the list of the room calls it, as the player sees it.
        var objects = data.DocumentElement.ChildNodes.OfType<System.Xml.XmlElement>()
            .ToDictionary(e => e.GetAttribute("id"), e => Localization.GetText(e.GetAttribute("text_id")).Replace(' ', '_'));
        Func<string, string, string> searchable = (path, id) => path + ": PackedSprite BoxCollider InputHandler SearchableObject elementId=" + id + " (layer:8)";
        var view = new List<string>
        {
            ".: SearchTimerCompletedHandler SearchableActivateHandler SearchManager searchGroups=group",
            "group: SearchGroup searchableObjects=" + string.Join(",", objects.Values.Select(name => "group/" + name))
        };
        view.AddRange(objects.Select(o => searchable("group/" + o.Value, o.Key)));
        Engine.CreateSceneView("SearchManager", view.ToArray());
        Engine.CreateSceneView("SearchableList", ".: SearchableActivateHandler SearchableTakeHandler SearchableList slots=*4");
        Engine.CreateSceneView("SearchTimer", ".: SearchTimer");
        string[] tools = { "Magnifier", "Dynamite", "Clock", "Clover" };
        for (int i = 0; i < tools.Length; i++)
            Engine.CreateSceneView("Tool" + tools[i], ".: UIButton " + tools[i] + "ToolButton", "count: ToolSearchCounter toolId=T00" + (i + 1));
        // The rooms of the tutorial hold its group: four objects the manual shows one by one.
        if (location.GetId() == 9 || location.GetId() == 14)
        {
            var first = objects.Take(4).ToList();
            var tutorial = new List<string> { ".: TutorialSearchGroup SearchGroup searchableObjects=" + string.Join(",", first.Select(o => o.Value)) };
            tutorial.AddRange(first.Select((o, i) => searchable(o.Value, o.Key) + " TutorialSearchObject objectId=" + i));
            Engine.CreateSceneView("TutorialSearchGroup", tutorial.ToArray());
        }
        Engine.CreateSceneView("ObjectMissCollider", ".: BoxCollider InputHandler ObjectMissCollider (layer:8)");
        Engine.CreateSceneView("SearchPauseButton", ".: UIButton SearchPauseButton");
        Engine.CreateSceneView("ExitSearchRoomButton", ".: UIButton ExitSearchRoomButton");
        Engine.CreateSceneView("ScreenshotButton", ".: UIButton ScreenshotButton");
        Engine.CreateSceneView("SettingsButton", ".: UIButton SettingsButton");
        int exit = location.GetLinkedLocations().First();
        Engine.CreateSceneView(Res.GetLocationManager().GetScene(exit), ".: BoxCollider InputHandler ExitMarker exitToRoomId=" + exit + " (layer:8)");
    }

    /// <summary>
    /// What the screen shows: the objects on it with their texts and the buttons that can be tapped.
    /// </summary>
    public static void PrintScreen(TextWriter output)
    {
        output.WriteLine("level: " + Application.loadedLevelName + "  windows: " + (Game.GetWindowState() == null ? "" : Game.GetWindowState().GetWindowsString().Trim().Replace("\n", ", ")));
        foreach (GameObject go in Roots())
            Print(output, go, 0);
        if (Engine.GuiLabels.Count > 0)
            output.WriteLine("buttons drawn: " + string.Join(", ", Engine.GuiLabels.Select(l => "\"" + l + "\"")));
        if (Engine.GuiTexts.Count > 0)
            output.WriteLine("texts drawn: " + string.Join(", ", Engine.GuiTexts.Select(l => "\"" + l + "\"")));
    }

    private static List<GameObject> Roots()
    {
        return Engine.LiveObjects().Where(g => Engine.Shown(g) && g.transform.parent == null).ToList();
    }

    private static List<GameObject> Siblings(GameObject go)
    {
        return go.transform.parent == null ? Roots()
            : go.transform.parent.Cast<Transform>().Select(t => t.gameObject).Where(Engine.Shown).ToList();
    }

    /// <summary>
    /// The path that tells an object apart: its parents' names and its own, each with "[N]" (from 1) where
    /// active siblings share the name.
    /// </summary>
    public static string PathOf(GameObject go)
    {
        List<GameObject> alike = Siblings(go).Where(g => g.name == go.name).ToList();
        string part = alike.Count > 1 ? go.name + "[" + (alike.IndexOf(go) + 1) + "]" : go.name;
        return go.transform.parent == null ? part : PathOf(go.transform.parent.gameObject) + "/" + part;
    }

    /// <summary>The active object that a path of PathOf names, or null.</summary>
    public static GameObject FindByPath(string path)
    {
        List<GameObject> candidates = Roots();
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            int bracket = part.IndexOf('[');
            string name = bracket < 0 ? part : part.Substring(0, bracket);
            int index = bracket < 0 ? 1 : int.Parse(part.Substring(bracket + 1).TrimEnd(']'));
            // A name the game made unique (a GUID added) is found by its beginning, as with a bare name.
            List<GameObject> named = candidates.Where(g => g.name == name).ToList();
            found = (named.Count > 0 ? named : candidates.Where(g => g.name.StartsWith(name)).ToList()).Skip(index - 1).FirstOrDefault();
            if (found == null)
                return null;
            candidates = found.transform.Cast<Transform>().Select(t => t.gameObject).Where(Engine.Shown).ToList();
        }
        return found;
    }

    /// <summary>Taps an object by its name (or the beginning of it) or by its path; else an IMGUI button by its label.</summary>
    public static bool Tap(string name)
    {
        if (!name.Contains('/') && !name.EndsWith("]"))
            return Engine.Tap(name);
        GameObject target = FindByPath(name);
        return Engine.Tap(target, name) && target != null;
    }

    private static void Print(TextWriter output, GameObject go, int depth)
    {
        List<string> parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UISlider slider) parts.Add("[slider " + slider.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]");
            else if (c is AutoSpriteControlBase control) parts.Add("[" + (c is UITextField ? "field" : "button") + (string.IsNullOrEmpty(control.Text) ? "" : " \"" + control.Text + "\"") + "]");
            else if (c is SpriteText text && !string.IsNullOrEmpty(text.Text)) parts.Add("\"" + text.Text + "\"");
            else if (c is SpriteRoot sprite && sprite.Texture != null) parts.Add("picture " + sprite.Texture.name);
            else if (c is Collider && go.GetComponent<InputHandler>() != null) parts.Add("[can be tapped]");
        }
        // Where another active object has the same name, a tappable one shows the path that tells it apart.
        string path = parts.Any(p => p.StartsWith("[")) && Engine.LiveObjects().Count(g => g.name == go.name && Engine.Shown(g)) > 1 ? "  (" + PathOf(go) + ")" : "";
        if (depth == 0 || parts.Count > 0)
            output.WriteLine(new string(' ', depth * 2) + go.name + (parts.Count > 0 ? " " + string.Join(" ", parts) : "") + path);
        foreach (Transform child in go.transform)
            if (Engine.Shown(child.gameObject))
                Print(output, child.gameObject, depth + 1);
    }

    public static void Main(string[] args)
    {
        string savePath = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Veltafen");
        Boot(savePath);
        Engine.Run(3f);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            float number;
            switch (words[0])
            {
                case "tap":
                    if (!Tap(arg)) Console.WriteLine("nothing named " + arg);
                    Engine.Run(0.5f);
                    break;
                case "type":
                    // The focused EZ GUI field takes the text; with none, the IMGUI text field drawn next.
                    UITextField field = UIManager.instance.FocusObject as UITextField;
                    if (field) field.Type(arg);
                    else GUI.Typed = arg;
                    Engine.Run(0.1f);
                    break;
                case "slide":
                    // What a drag of a slider does: its value is set and the game's delegate hears of it.
                    int space = arg.LastIndexOf(' ');
                    GameObject sliderObject = space < 0 ? null : arg.Contains('/') ? FindByPath(arg.Substring(0, space))
                        : Engine.LiveObjects().LastOrDefault(g => Engine.Shown(g) && g.name.StartsWith(arg.Substring(0, space)) && g.GetComponent<UISlider>() != null);
                    if (sliderObject == null || sliderObject.GetComponent<UISlider>() == null) Console.WriteLine("no slider " + arg);
                    else if (float.TryParse(arg.Substring(space + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number)) sliderObject.GetComponent<UISlider>().Value = number;
                    else Console.WriteLine("slide takes a value from 0 to 1");
                    Engine.Run(0.5f);
                    break;
                case "wait":
                    if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number)) Engine.Run(number);
                    else Console.WriteLine("wait takes seconds, e.g. wait 2");
                    break;
                case "screen":
                    PrintScreen(Console.Out);
                    break;
                case "quit":
                    return;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: tap NAME|PATH, type TEXT, slide NAME VALUE, wait SECONDS, screen, quit");
                    break;
            }
        }
    }
}
