// The start: plays Unity's part for the game. It builds the scenes from the game's classes, runs frames and feeds the game the input lines read from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hosts the game without the engine loop: Start loads the menu, Run turns each command line into
/// input, frames or contact messages, and Build creates each scene's objects and fills component
/// fields by hand, as a scene file would.
/// </summary>
public static class Program
{
    /// <summary>
    /// Start must run before any line; each line is echoed with "&gt; " so the output shows which
    /// command caused what follows, and the loop ends at end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    public static void Start()
    {
        // Invariant culture makes float.Parse accept "1.5" and makes printed numbers use a dot on
        // any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Subscribed before the first LoadScene, which only records the name; this handler is what
        // builds scenes, and a second Start would subscribe again and build every scene twice.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene("Menulevel");
        // The recorded load applies only when a frame runs, so this frame builds the menu before
        // the first command.
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// The first word picks the command; an unknown command, a missing word, a bad number or enum
    /// name, or an unknown object throws and is printed by the catch, so one bad line never ends
    /// the session. Example: "touch 0 1680 240 Began" puts finger 0 at (1680, 240).
    /// </summary>
    public static void Run(string line)
    {
        // Split keeps empty words, so "type DiamondInput " yields an empty third word and an empty
        // text, while a doubled space elsewhere leaves an empty word that fails to parse.
        string[] w = line.Split(' ');
        try
        {
            switch (w[0])
            {
                case "frames":
                    for (int i = int.Parse(w[1]); i > 0; i--) PlayerLoop.RunFrame();
                    break;
                case "key":
                    Input.HoldKey(Enum.Parse<KeyCode>(w[1]));
                    break;
                case "release":
                    Input.ReleaseKey(Enum.Parse<KeyCode>(w[1]));
                    break;
                case "touch":
                    Input.SetTouch(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), Enum.Parse<TouchPhase>(w[4]));
                    break;
                case "mouse":
                    // Any word other than "down" or "up" is read as the pointer's x, with the next
                    // word as y and z kept at 0.
                    if (w[1] == "down" || w[1] == "up") Input.SetMouseButton(w[1] == "down");
                    else Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                    break;
                case "OnTriggerEnter": case "OnTriggerStay": case "OnTriggerExit":
                case "OnCollisionEnter": case "OnCollisionStay": case "OnCollisionExit":
                    Contact(w[0], Find(w[1]), Find(w[2]));
                    break;
                case "click":
                    // Only the last word is split off as the method name, so an object name with
                    // spaces, such as "Control Button", still works.
                    Find(string.Join(" ", w[1..^1])).SendMessage(w[^1]);
                    break;
                case "type":
                    Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
                    break;
                case "load":
                    SceneManager.LoadScene(w[1]);
                    break;
                case "show":
                    Show(Find(string.Join(" ", w[1..])), "");
                    break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.values) Console.WriteLine(pref.Key + " " + Format(pref.Value));
                    break;
                default:
                    throw new FormatException("no such input");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("can't read '" + line + "': " + e.Message);
        }
    }

    /// <summary>
    /// Sends to a first, then to b, each getting the other side as its argument, as the engine
    /// notifies both bodies of a contact.
    /// </summary>
    public static void Contact(string message, GameObject a, GameObject b)
    {
        a.SendMessage(message, Other(message, b));
        b.SendMessage(message, Other(message, a));
    }

    /// <summary>
    /// Trigger messages get the other object's Collider, which in this file only objects made
    /// through Solid are given.
    /// </summary>
    static object Other(string message, GameObject g)
    {
        if (message.StartsWith("OnCollision")) return new Collision { gameObject = g };
        return g.GetComponent<Collider>();
    }

    /// <summary>
    /// The tests expect GameObject.Find to miss hidden objects such as Trade, so the full list is
    /// searched next by exact name; with equal names the first match wins, and an unknown name
    /// throws for Run to report.
    /// </summary>
    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? GameObject.all.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Prints the object, then its components, then its children two spaces deeper; children are
    /// found by scanning all objects for ones parented to this transform.
    /// </summary>
    static void Show(GameObject g, string indent)
    {
        Console.WriteLine(indent + g.name + ": active " + g.activeInHierarchy + ", position " + g.transform.position + ", angles " + g.transform.eulerAngles);
        foreach (Component c in g.components)
        {
            // DeclaredOnly drops inherited members, and indexed properties are skipped because
            // GetValue without index arguments cannot read them.
            var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0)
                .Select(m => m.Name + " " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Console.WriteLine(indent + "  " + c.GetType().Name + ": " + string.Join(", ", members));
        }
        foreach (GameObject child in GameObject.all.Where(o => o.transform.parent == g.transform).ToArray())
            Show(child, indent + "  ");
    }

    /// <summary>
    /// Components print as their object's name and other engine objects as their own name, so
    /// references never expand; strings are quoted before the IEnumerable check, which would list
    /// "ab" as [a, b]; other classes show public fields in braces, and structs and numbers use
    /// ToString.
    /// </summary>
    static string Format(object v)
    {
        if (v == null) return "null";
        if (v is Component c) return c.gameObject.name;
        if (v is UnityEngine.Object o) return o.name;
        if (v is string s) return "\"" + s + "\"";
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        if (v.GetType().IsClass) return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " " + Format(f.GetValue(v)))) + "}";
        return v.ToString();
    }

    /// <summary>
    /// ToString("00") pads to two digits, so "Level07" gives 7 and "Level13" gives 13; "Level7" or
    /// "Level14" matches nothing, FirstOrDefault returns 0 and the scene is reported missing.
    /// </summary>
    static void Build(string scene)
    {
        int level = Enumerable.Range(1, 13).FirstOrDefault(n => scene == "Level" + n.ToString("00"));
        if (scene == "Menulevel") BuildMenu();
        else if (level > 0) BuildLevel(level);
        else Console.WriteLine("no scene " + scene);
    }

    /// <summary>
    /// Thirteen level buttons, with each field textLevel1 to textLevel13 set by name through
    /// reflection to four textures; the menu test expects the one at index stars minus one to be
    /// shown.
    /// </summary>
    static void BuildMenu()
    {
        new GameObject("Audio").AddComponent<AudioSource>();
        GameObject canvas = UI("Canvas", 960, 540, 1920, 1080, null);
        LevelController levels = canvas.AddComponent<LevelController>();
        for (int i = 1; i <= 13; i++)
        {
            // Button 9's name has two spaces, which is the name the menu test looks up.
            UI(i == 9 ? "Level  9" : "Level" + i, 130 * i, 700, 100, 100, canvas).AddComponent<RawImage>();
            typeof(LevelController).GetField("textLevel" + i).SetValue(levels, Textures("textLevel" + i));
        }

        TradeButton vending = UI("VendingMachine", 400, 300, 200, 200, canvas).AddComponent<TradeButton>();
        // The trade panel starts hidden, and the input and gold text are its children, so they
        // stay hidden with it.
        vending.trade = UI("Trade", 960, 540, 600, 400, canvas, false);
        vending.diamondInput = UI("DiamondInput", 960, 600, 300, 60, vending.trade).AddComponent<InputField>();
        vending.goldText = UI("GoldValue", 960, 500, 300, 60, vending.trade).AddComponent<Text>();
        InstantCheckpointShop(canvas);
    }

    /// <summary>
    /// Same layout for every level number; only the finish name, such as Finish1, carries the
    /// number, and the tests reach the pieces by name rather than by position.
    /// </summary>
    static void BuildLevel(int level)
    {
        // Sound effects go to this Audio source, where the tests read the last clip; the music
        // plays on the separate Song source.
        new GameObject("Audio").AddComponent<AudioSource>();
        AudioSource song = new GameObject("Song").AddComponent<AudioSource>();
        song.clip = Clip("song");
        song.Play();
        new GameObject("CamRotatePoint");
        Place("Deathline", 0, -20, 0);

        GameObject[] fallenBalls = { Place("FallenBall", 10, 15, 40), Place("FallenBall", 12, 15, 40) };
        foreach (GameObject b in fallenBalls) b.AddComponent<Rigidbody>();
        GameObject ball = Solid("Ball", 0, 1, 0);
        ball.AddComponent<Rigidbody>().mass = 100f;
        ball.AddComponent<MainCharacterController>();
        ball.AddComponent<MainPlayer3D>();
        DeadChecker dead = ball.AddComponent<DeadChecker>();
        dead.death = Clip("death");
        dead.check = Clip("check");
        dead.respawn = Clip("respawn");
        FallKinematicScripts fall = ball.AddComponent<FallKinematicScripts>();
        fall.fallenBalls = fallenBalls;
        fall.rotPoint = new[] { Place("SwingPlatform", 0, 0, 50), Place("SwingPlatform", 0, 0, 55) };
        fall.rolCos = new[] { Place("RollingObstacle", 0, 1, 70) };

        GameObject canvas = UI("Canvas", 960, 540, 1920, 1080, null);
        LevelUIIcon icon = canvas.AddComponent<LevelUIIcon>();
        icon.buttonActive = Clip("buttonActive");
        icon.buttonPassive = Clip("buttonPassive");
        icon.menuicon = UI("MenuIcon", 60, 1020, 80, 80, canvas);
        icon.volumeOn = UI("VolumeOn", 160, 1020, 80, 80, canvas);
        icon.volumeOff = UI("VolumeOff", 160, 1020, 80, 80, canvas, false);
        icon.pause = UI("Pause", 260, 1020, 80, 80, canvas);
        icon.play = UI("Play", 260, 1020, 80, 80, canvas, false);
        icon.camOn = UI("CamOn", 360, 1020, 80, 80, canvas);
        icon.camOff = UI("CamOff", 360, 1020, 80, 80, canvas, false);
        icon.rotleft = UI("RotLeft", 460, 1020, 80, 80, canvas, false);
        icon.rotright = UI("RotRight", 560, 1020, 80, 80, canvas, false);

        GameObject controls = UI("Controls", 960, 540, 1920, 1080, canvas);
        icon.joyOn = UI("JoyOn", 1860, 1020, 80, 80, controls, false);
        icon.joyOff = UI("JoyOff", 1860, 1020, 80, 80, controls);
        icon.joystick = UI("Joystick", 1500, 300, 400, 400, controls);
        // The tests expect Slider and JoystickBase at (1680, 240) and Jump at (120, 120) after
        // loading, so these starting places are not where input is aimed.
        GameObject slider = UI("Slider", 1500, 300, 80, 80, icon.joystick);
        slider.AddComponent<ButtonController>();
        slider.AddComponent<Button>().colors = new ColorBlock { pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f), colorMultiplier = 1f };
        slider.AddComponent<CanvasRenderer>();
        UI("JoystickBase", 1500, 300, 240, 240, icon.joystick).AddComponent<imgButton>();
        UI("Jump", 200, 200, 120, 120, controls).AddComponent<JumperButton>();
        icon.arUp = UI("Up", 1700, 400, 100, 100, controls, false);
        icon.arDown = UI("Down", 1700, 200, 100, 100, controls, false);
        icon.arLeft = UI("Left", 1600, 300, 100, 100, controls, false);
        icon.arRight = UI("Right", 1800, 300, 100, 100, controls, false);
        ArrowController arrows = icon.arUp.AddComponent<ArrowController>();
        arrows.up = icon.arUp;
        arrows.down = icon.arDown;
        arrows.left = icon.arLeft;
        arrows.right = icon.arRight;

        UI("GoldText", 1700, 1020, 100, 50, canvas).AddComponent<Text>();
        UI("DiamondText", 1800, 1020, 100, 50, canvas).AddComponent<Text>();
        InstantCheckpointShop(canvas);
        UI("Control Button", 300, 800, 100, 100, canvas).AddComponent<ButtonControl>();

        GameObject starObject = UI("StarChecker", 960, 540, 800, 600, canvas);
        StarChecker stars = starObject.AddComponent<StarChecker>();
        stars.finalized = Clip("finalized");
        stars.starPlate = UI("StarPlate", 960, 600, 600, 300, starObject);
        stars.starPlate.AddComponent<RawImage>();
        stars.starScore = UI("StarScore", 960, 450, 400, 60, starObject);
        stars.starScore.AddComponent<Text>();
        stars.starReplay = UI("StarReplay", 800, 350, 100, 60, starObject);
        stars.starMenu = UI("StarMenu", 960, 350, 100, 60, starObject);
        stars.starNext = UI("StarNext", 1120, 350, 100, 60, starObject);
        stars.plateTextures = Textures("plateTextures");
        stars.canvass = new[] { controls };

        foreach (float z in new[] { 10f, 20f, 30f }) Solid("Gold", 0, 1, z).AddComponent<GoldScr>();
        foreach (float z in new[] { 25f, 45f }) Solid("Diamond", 2, 1, z).AddComponent<DiamondScr>();
        Solid("Checkpoint", 0, 1, 30);
        Solid("Checkpoint", 0, 1, 60);
        Solid("Finish" + level, 0, 1, 100).AddComponent<Finish>();
        foreach (string piece in new[] { "AirFly", "GravityCutPre", "GravityCutEnter", "GravityCutMiddle", "GravityCutEnd", "SideObject", "FallenTrigger" })
            Solid(piece, 5, 1, 35);
        GameObject castle = Place("Castle", -10, 0, 80);
        // Example: "Wall3" gets y -4, "Floor" gets 0 and "Sup2" gets 2; the castle test expects
        // Sup and Wall5 each to be raised by 0.7 after ten frames.
        foreach (string part in new[] { "Sup", "Sup2", "Sup3", "Sup4", "Sup5", "Sup6", "Floor", "Wall", "Wall2", "Wall3", "Wall4", "Wall5" })
            Place(part, -10, part.StartsWith("Wall") ? -4 : part == "Floor" ? 0 : 2, 80, castle).AddComponent<Rigidbody>();
        Solid("FlyCast", -10, 1, 78, castle);
        // StartPoint is Platform's child; after a landing on Platform the tests expect the ball
        // controller's child to be StartPoint, and a respawn with no checkpoint to put the ball at
        // (0, 1, 0).
        Place("StartPoint", 0, 1, 0, Solid("Platform", 0, 0, 0));
        ControllerPhysicsVolume3D volume = Solid("PhysicsVolume", 0, 5, 90).AddComponent<ControllerPhysicsVolume3D>();
        volume.Parameter = new ControllerParameter3D { defaultGravity = -20f, gravityVector = new Vector3(0f, -50f, 0f) };
    }

    static void InstantCheckpointShop(GameObject canvas)
    {
        InstantCheckpoint shop = UI("InstantCheckpoint", 1600, 900, 100, 100, canvas).AddComponent<InstantCheckpoint>();
        shop.instantCheckText = UI("InstantCheckText", 1600, 960, 100, 40, canvas);
        shop.instantCheckText.AddComponent<Text>();
        shop.insButton = UI("InstantButton", 1600, 900, 100, 100, canvas);
        shop.chekcPoint = Clip("chekcPoint");
    }

    static GameObject Place(string name, float x, float y, float z, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static GameObject Solid(string name, float x, float y, float z, GameObject parent = null)
    {
        GameObject g = Place(name, x, y, z, parent);
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// Coordinates are screen pixels with z at 0; shown false deactivates the object at once,
    /// hiding it from GameObject.Find until the game shows it.
    /// </summary>
    static GameObject UI(string name, float x, float y, float width, float height, GameObject parent, bool shown = true)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.SetParent(parent?.transform);
        g.SetActive(shown);
        return g;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Four textures named after the field with their index, such as "plateTextures[2]", indexed 0
    /// to 3.
    /// </summary>
    static Texture[] Textures(string field)
    {
        return Enumerable.Range(0, 4).Select(i => new Texture { name = field + "[" + i + "]" }).ToArray();
    }
}
