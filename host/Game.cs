// The start: does Unity's part for this game and no more. It builds the four scenes in code from
// blank placeholders, wired the way the scripts expect, hands them to the engine stand-in in build
// order, and plays them from typed commands, printing what a screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>The scenes in build order.</summary>
    public static readonly List<(string name, Action build)> Scenes = new()
    {
        ("Splash", Splash),
        ("MainMenu", MainMenu),
        ("CarSelection", Garage),
        ("Level", Level),
    };

    static void Main()
    {
        Start();
        string line;
        // The loop body is empty because Run does all the work. The loop stops when input ends,
        // since ReadLine then gives null, or when Run reports that the run has ended.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>Loads a scene, 0 as the engine does, and runs its first frame.</summary>
    public static void Start(int scene = 0)
    {
        // Engine.quit is cleared so that a run started after a quit plays again; the tests rely on
        // this. Load clears the previous scene's objects, invokes and coroutines before it builds
        // the new scene and gives the active objects Awake, OnEnable and Start.
        Engine.scenes = Scenes;
        Engine.quit = false;
        Engine.Load(scene);
        // Load has already started the scene, so this first frame advances the clock by one
        // FrameTime and runs Update and any due invokes.
        Engine.Frame();
    }

    /// <summary>Carries out one command line and runs its frames; false once the run has ended.</summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries lets extra spaces through. A blank line gives no words, so
        // FirstOrDefault is null and the line just advances one frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every command is followed by this many frames; only wait changes the count, and wait 0
        // gives none.
        int frames = 1;
        bool look = false;
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "quit":
                    return false;
                case "wait":
                    // Seconds are turned into frames of 0.02 s: wait 2.9 gives Round(145) = 145
                    // frames, and wait 0.1 gives 5.
                    frames = (int)Math.Round(Number(words[1]) / Engine.FrameTime);
                    break;
                case "click":
                    // The method name goes to every script on the object. If the object is missing
                    // or inactive, a notice is printed and nothing is sent.
                    Active(words[1])?.SendMessage(words[2]);
                    break;
                case "show":
                case "hide":
                    // Any searches the whole hierarchy, inactive objects included, because Find
                    // sees only active ones and show must reach hidden objects.
                    Any(words[1])?.SetActive(words[0] == "show");
                    break;
                case "key":
                    // Enum.TryParse also accepts a number, so key 27 is Escape. A pressed key is
                    // seen only by the Update of the next frame, since Frame clears the key set
                    // after Update.
                    if (Enum.TryParse(words[1], out KeyCode key)) Engine.Press(key);
                    else Console.WriteLine("unknown key " + words[1]);
                    break;
                case "enter":
                case "hit":
                    // Both objects must be active. hit delivers OnCollisionEnter with a Collision
                    // naming the other object. enter delivers OnTriggerEnter with the other
                    // object's Collider, so that object needs a Collider component.
                    var (area, other) = (Active(words[1]), Active(words[2]));
                    if (area == null || other == null) break;
                    if (words[0] == "hit") area.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
                    else if (other.GetComponent<Collider>() is Collider collider) area.SendMessage("OnTriggerEnter", collider);
                    else Console.WriteLine(other.name + " has no collider");
                    break;
                case "move":
                    var moved = Active(words[1]);
                    // The position is set directly; scripts see it in the Update of the frame this
                    // command then runs.
                    if (moved != null) moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                    break;
                case "look":
                    look = true;
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
        {
            // A missing argument (words[1] past the end) or an unparsable number lands here. The
            // line is reported, and its frame still runs.
            Console.WriteLine("incomplete command: " + line);
        }
        // Frames stop early once a script has quit, so nothing runs after Application.Quit. A
        // scene load asked for during a frame happens at the end of that frame.
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        // The screen shows what its frame has made.
        if (look) Look();
        // Returns false after quit, which ends the read loop in Main; the tests check this after
        // Exit and Escape.
        return !Engine.quit;
    }

    /// <summary>
    /// The invariant culture makes 2.9 parse with a dot in any locale. Text that is not a number
    /// throws FormatException, which Run catches.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Finds only active objects; among equal names the first in creation order wins. A null result
    /// is reported through Missing.
    /// </summary>
    static GameObject Active(string name) => GameObject.Find(name) ?? Missing(name);

    /// <summary>
    /// Searches depth-first from the scene roots, parents before children, and takes the first name
    /// match whether it is active or not.
    /// </summary>
    static GameObject Any(string name) => Tree().Select(t => t.gameObject).FirstOrDefault(g => g.name == name) ?? Missing(name);

    static GameObject Missing(string name)
    {
        Console.WriteLine("no active object " + name);
        return null;
    }

    static IEnumerable<(GameObject gameObject, int depth)> Tree() =>
        SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => Below(root.transform, 0));

    /// <summary>
    /// Prepend puts each transform ahead of its descendants, and each level of children is one
    /// deeper: a root is at depth 0, its children at 1.
    /// </summary>
    static IEnumerable<(GameObject, int)> Below(Transform t, int depth) =>
        Enumerable.Range(0, t.childCount).SelectMany(i => Below(t.GetChild(i), depth + 1)).Prepend((t.gameObject, depth));

    static void Look()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.buildIndex} {scene.name}, skybox {RenderSettings.skybox?.name ?? "none"}, volume {AudioListener.volume}");
        // Only objects active in the hierarchy are printed, indented two spaces per depth,
        // followed by tag, text, sprite or texture when present.
        foreach (var (g, depth) in Tree().Where(t => t.gameObject.activeInHierarchy))
        {
            var line = new string(' ', 2 * depth) + g.name;
            if (g.tag != "Untagged") line += " [" + g.tag + "]";
            if (g.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            if (g.GetComponent<Image>() is Image image) line += " image " + image.sprite;
            if (g.GetComponent<Renderer>() is Renderer renderer) line += " texture " + renderer.material.mainTexture;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Scripts are added only after this returns, so nothing is woken here. Active objects get
    /// Awake and Start from the engine once the scene build ends; inactive ones get them only when
    /// switched on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A blank asset with only its name set, which is all that Look and the tests read.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// The range is inclusive: Numbered("Car", 0, 3) makes Car0 to Car3, four objects.
    /// </summary>
    static GameObject[] Numbered(string name, int from, int to, string tag = "Untagged") =>
        Enumerable.Range(from, to - from + 1).Select(i => Make(name + i, tag: tag)).ToArray();

    static void Splash() => Make("Splash").AddComponent<SplashScreen>().time = 3;

    static void MainMenu()
    {
        var menu = Make("Menu").AddComponent<MyMainMenu>();
        menu.soundImage = Make("SoundButton").AddComponent<Image>();
        menu.soundOn = Art<Sprite>("SoundOn");
        menu.soundOff = Art<Sprite>("SoundOff");
        menu.loadingScreenBG = Make("LoadingScreen", active: false);
    }

    static void Garage()
    {
        var garage = Make("Garage").AddComponent<CarSelection>();
        // The cars, property panels and prices line up by index; car 0 costs 0.
        garage.cars = Numbered("Car", 0, 3).Select(c => c.transform).ToArray();
        garage.properties = Numbered("Properties", 0, 3);
        garage.prices = new[] { 0, 500, 1000, 2000 };
        garage.lockBtn = Make("LockButton");
        garage.lockPic = Make("LockPicture");
        garage.price = Make("Price").AddComponent<Text>();
        garage.TotalEarning = Make("TotalEarning").AddComponent<Text>();
        garage.selectbtn = Make("SelectButton");
        garage.cashDialog = Make("CashDialog");
        garage.loadingScreenBG = Make("LoadingScreen", active: false);
    }

    static void Level()
    {
        // The environment prefab is an asset, in no scene: it gets no messages and is not found.
        var buildings = Make("Buildings");
        // Taken out of Engine.objects, it gets no frames and Find cannot see it; the tests look
        // for its copy, Buildings(Clone).
        Engine.objects.Remove(buildings);
        buildings.AddComponent<Renderer>().material = Art<Material>("BuildingsMaterial");
        buildings.AddComponent<BuildingTexture>().buildingTexture = new[] { Art<Texture>("BuildingsDay"), Art<Texture>("BuildingsNight") };
        Make("EnvironmentLoader").AddComponent<EnvironmentLoader>().environment = buildings;

        var sky = Make("Sky").AddComponent<SkyboxChange>();
        sky.skyboxes = new[] { Art<Material>("SkyDay"), Art<Material>("SkyNight") };
        sky.directionalLight = Make("Sun");

        var camera = Make("Camera");
        camera.AddComponent<RCC_Camera>();
        var cars = camera.AddComponent<LoadCarInLevel>();
        // The cars are tagged Player, and each gets a Collider so that enter commands can bring
        // Car0 into rings, stations and the lighthouse.
        cars.cars = Numbered("Car", 0, 3, "Player");
        foreach (var car in cars.cars) car.AddComponent<Collider>();

        var ringSound = Make("RingSound").AddComponent<RingSound>();
        ringSound.sound = ringSound.gameObject.AddComponent<AudioSource>();
        ringSound.coinsPanel = Make("CoinsPanel", active: false);

        var ui = Make("UI");
        var successDialog = Make("SuccessDialog", ui, active: false);
        // statement and UIScript share the UI object. MissionText sits inside the inactive
        // SuccessDialog, so it is active only while the dialog is shown.
        ui.AddComponent<statement>().missionComplete = Make("MissionText", successDialog).AddComponent<Text>();
        ui.AddComponent<UIScript>().successDialog = successDialog;

        foreach (var colour in new[] { "Yellow", "Orange", "Green" })
        {
            // Each colour gets five rings, YellowRing1 to YellowRing5 for example, tagged with the
            // lower-case colour plus Ring, such as yellowRing.
            foreach (var ring in Numbered(colour + "Ring", 1, 5, colour.ToLower() + "Ring")) ring.AddComponent<Rings>();
        }
        foreach (var station in Numbered("Fuel", 1, 5)) station.AddComponent<Fueling>();

        Make("Island").AddComponent<ThreeBalls>();
        // The footballs carry the footballs tag and a Collider so that they can enter the Island.
        foreach (var ball in Numbered("Football", 1, 3, "footballs")) ball.AddComponent<Collider>();
        Make("LightHouse").AddComponent<ColoredBall>();
        Make("ColoredBall", tag: "colordBall").AddComponent<Collider>();

        var highJump = Make("HeightMeter").AddComponent<HighJump>();
        highJump.heightBox = Make("HeightBox", active: false);
        highJump.heightValue = Make("HeightValue", highJump.heightBox).AddComponent<Text>();

        Make("Rider").AddComponent<HitRider>().path = Make("RiderPath");

        // The panel starts inactive, so its script wakes only when the panel is shown.
        var missions = Make("MissionsPanel", active: false);
        missions.AddComponent<MissionsEnabeling>();
        // The entries are MissionEntry_1 to MissionEntry_11. Each has Label as child 0 and TickBox
        // as child 1, with Tick inside TickBox; the tests read that path as
        // GetChild(1).GetChild(0).
        for (int i = 1; i <= 11; i++)
        {
            var entry = Make("MissionEntry_" + i, missions);
            Make("Label", entry);
            Make("Tick", Make("TickBox", entry));
        }
    }
}
