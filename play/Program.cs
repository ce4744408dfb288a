// play: does the Unity engine's part for the game's scripts in src/, on the engine stand-in in stubs/. It builds
// each scene that the scripts load from their own classes, with the names, tags, fields, children and colliders
// that they look up (blank placeholders, no art), reads one command a line from standard input, feeds it as
// keys, mouse and clicks, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the console loop, the command reader and the builders of every scene; Start must run
/// before Do or Screen, because it registers the builders and boots the first scene.
/// </summary>
public static class Play
{
    /// <summary>
    /// Printed whenever Do returns false; the click names are matched against shown button object
    /// names without regard to case, so "start" finds the button named "Start".
    /// </summary>
    public const string Usage = "usage: hold w|up|down|space[+KEY...] SECONDS | press KEY | mouse DX SECONDS | click start|controls|exit|yes|no | wait SECONDS | look";

    public static void Main()
    {
        SceneManager.sceneLoaded += scene => Console.WriteLine("-- scene " + scene.name);
        Start("Title");
        // One frame runs before the first screen so that the title scene's scripts have had Start
        // and one Update when it is printed.
        Engine.Frame();
        Console.WriteLine(Screen());
        string line;
        // The loop ends at the end of standard input or once a script has called Application.Quit,
        // even while lines remain.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // After a quit the screen is no longer printed.
            if (!Do(line)) Console.WriteLine(Usage);
            else if (!Application.quitting) Console.WriteLine(Screen());
        }
    }

    /// <summary>Registers the scenes and starts a run at the scene of that name.</summary>
    public static void Start(string scene)
    {
        // The names must match what the scripts pass to SceneManager.LoadScene, which throws
        // ArgumentException for a name that is not registered; registering again only replaces the
        // builder, so Start may run more than once.
        SceneManager.Register("Title", Title);
        SceneManager.Register("LoadScene", LoadScene);
        SceneManager.Register("StartStage 1", StartStage);
        SceneManager.Register("Stage1", Stage1);
        SceneManager.Register("Stage2", Stage2);
        SceneManager.Register("ClearStage", ClearStage);
        SceneManager.Register("ClearMovie", ClearMovie);
        // The scripts' assembly is found through one of its types, so Boot can put every static
        // field of the scripts back to its first value before the scene loads.
        Engine.Boot(scene, typeof(wark).Assembly);
    }

    /// <summary>Carries out one command; false when it can't be read.</summary>
    public static bool Do(string line)
    {
        // Runs of spaces are dropped, so an empty line leaves no word, matches no case and gets
        // the usage text.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // FormatException comes from float.Parse and ArgumentException from Input.KeyOf on an
        // unknown key name; both end in false and the usage text.
        try
        {
            switch (w.FirstOrDefault())
            {
                // "hold w+space 0.5" presses both keys, runs 30 frames, releases them and runs one
                // more frame, so the scripts see GetKeyDown on the first frame and GetKeyUp on the
                // last; a key named twice is pressed once.
                case "hold" when w.Length == 3:
                    List<KeyCode> keys = w[1].Split('+').Select(Input.KeyOf).ToList();
                    keys.ForEach(Input.Press);
                    Frames(w[2]);
                    keys.ForEach(Input.Release);
                    Frames(1);
                    return true;
                // One frame with the key down, then one frame in which GetKeyUp is true.
                case "press" when w.Length == 2:
                    Input.Press(Input.KeyOf(w[1]));
                    Frames(1);
                    Input.Release(Input.KeyOf(w[1]));
                    Frames(1);
                    return true;
                // "mouse 5 1" gives GetAxis("Mouse X") a value of 5 in each of 60 frames, then 0;
                // no frame follows the reset.
                case "mouse" when w.Length == 3:
                    Input.mouseX = float.Parse(w[1], CultureInfo.InvariantCulture);
                    Frames(w[2]);
                    Input.mouseX = 0;
                    return true;
                // Only enabled buttons under no disabled canvas can be clicked; the listeners run
                // at once, and the following frame lets a scene load they asked for take effect.
                case "click" when w.Length == 2:
                    Button button = Shown<Button>().FirstOrDefault(b => string.Equals(b.gameObject.name, w[1], StringComparison.OrdinalIgnoreCase));
                    // A missing button is still a readable command, so Do returns true and the
                    // screen is printed.
                    if (button == null) Console.WriteLine("no button " + w[1] + " is shown");
                    else button.onClick.Invoke();
                    Frames(1);
                    return true;
                case "wait" when w.Length == 2:
                    Frames(w[1]);
                    return true;
                // Lists every active object with its world position and Euler angles in degrees.
                case "look" when w.Length == 1:
                    foreach (GameObject o in Engine.Objects)
                        Console.WriteLine("  " + o.name + " " + o.transform.position + " rotation " + o.transform.eulerAngles);
                    return true;
            }
        }
        catch (FormatException) { }
        catch (ArgumentException) { }
        return false;
    }

    /// <summary>
    /// Seconds become frames at 60 a second, rounded: "0.5" gives 30 and "0.01" gives 1, while
    /// "0.005" gives 0 frames and a negative time runs none.
    /// </summary>
    static void Frames(string seconds) => Frames((int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 60));

    static void Frames(int count)
    {
        // Stops early once a script has called Application.Quit.
        for (int i = 0; i < count && !Application.quitting; i++) Engine.Frame();
    }

    /// <summary>The scene, the girl's position, shown texts and buttons, the temperature bar and the black overlay.</summary>
    public static string Screen()
    {
        var s = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]");
        // Found by name, so only while that object is active.
        GameObject girl = GameObject.Find("女の子");
        if (girl != null) s.Append(" girl " + girl.transform.position);
        // Texts that are empty or fully transparent are left out; line breaks print as " / ", and
        // the alpha is added only when below 1, as in "alpha 0.50".
        foreach (Text t in Shown<Text>().Where(t => t.text != "" && t.color.a > 0))
            s.Append("\n  \"" + t.text.Replace("\n", " / ") + "\"" + (t.color.a < 1 ? " alpha " + t.color.a.ToString("F2") : ""));
        // These object names are the ones the click command accepts.
        string buttons = string.Join(" ", Shown<Button>().Select(b => b.gameObject.name));
        if (buttons != "") s.Append("\n  buttons: " + buttons);
        string canvases = string.Join(" ", Shown<Canvas>().Select(c => c.gameObject.name));
        if (canvases != "") s.Append("\n  canvas: " + canvases);
        // The first shown slider is taken as the bar; the scenes built here add a slider only in
        // Temperatures.
        Slider bar = Shown<Slider>().FirstOrDefault();
        if (bar != null) s.Append("\n  temperature bar " + bar.value.ToString("F2"));
        // The overlay from MessageWindow starts at alpha 0, so it is printed only after a script
        // raises it.
        Image black = Shown<Image>().FirstOrDefault(i => i.gameObject.name == "BlackBack");
        if (black != null && black.color.a > 0) s.Append("\n  black overlay alpha " + black.color.a.ToString("F2"));
        return s.ToString();
    }

    /// <summary>
    /// Takes enabled components of type T on active objects whose own canvas and ancestors'
    /// canvases are not disabled.
    /// </summary>
    static IEnumerable<T> Shown<T>() where T : Behaviour =>
        Engine.Objects.SelectMany(o => o.GetComponents<T>()).Where(c => c.enabled && CanvasShown(c.transform)).ToList();

    /// <summary>
    /// Walks up the parents, checking only the first Canvas of each object; a null transform ends
    /// the walk as shown.
    /// </summary>
    static bool CanvasShown(Transform t) => t == null || (t.GetComponent<Canvas>() is not Canvas c || c.enabled) && CanvasShown(t.parent);

    /// <summary>
    /// The GameObject constructor already puts the object in the scene; the given coordinates are
    /// world positions, and attaching the parent afterwards leaves them as they are.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        o.transform.parent = parent;
        return o;
    }

    /// <summary>Adds the component with its fields set, as the scene file would.</summary>
    static T Add<T>(GameObject o, params (string name, object value)[] fields) where T : Component, new()
    {
        T c = o.AddComponent<T>();
        foreach (var (name, value) in fields)
        {
            // GetField with NonPublic does not return private fields declared in a base class of
            // T, so only T's own private fields and any public field can be set this way.
            FieldInfo field = typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) field.SetValue(c, value);
            else typeof(T).GetProperty(name).SetValue(c, value);
        }
        return c;
    }

    /// <summary>An object whose script holds its child in the field.</summary>
    static GameObject Holder<T>(string name, string field, string child, float x, float y, float z, string tag = "Untagged") where T : Component, new()
    {
        GameObject o = Obj(name, x, y, z, tag: tag);
        Add<T>(o, (field, Obj(child, x, y, z, o.transform)));
        return o;
    }

    /// <summary>
    /// Made a prefab, so the effect is neither shown nor sent messages until a script clones it
    /// with Instantiate.
    /// </summary>
    static ParticleSystem Effect(string name) => Add<ParticleSystem>(Engine.Prefab(Obj(name)));

    static GameObject Trigger(GameObject o)
    {
        // A 10-unit box: against the girl's 1 by 2 by 1 box it overlaps while the centres are
        // within 5.5 along x and z and 6 along y.
        Add<Collider>(o, ("isTrigger", true), ("size", new Vector3(10, 10, 10)));
        return o;
    }

    /// <summary>
    /// Each scene builds one message window, whose manager gets both boxes, both texts, the black
    /// overlay and the two buttons.
    /// </summary>
    static void MessageWindow()
    {
        GameObject window = Obj("MessageWindow");
        RawImage box = Add<RawImage>(Obj("MessageBox", parent: window.transform));
        Text text = Add<Text>(Obj("MessageText", parent: box.transform));
        RawImage box2 = Add<RawImage>(Obj("YesNoBox", parent: window.transform));
        Text text2 = Add<Text>(Obj("YesNoText", parent: box2.transform));
        Image black = Add<Image>(Obj("BlackBack", parent: window.transform), ("color", new Color(0, 0, 0, 0)));
        Button yes = Add<Button>(Obj("Yes", parent: window.transform));
        // The script sits on the button's own object; its method is the listener the click command
        // "yes" triggers.
        yes.onClick.AddListener(Add<YesButton>(yes.gameObject, ("backGround", box2), ("messageText", text2)).OnClickYes);
        Button no = Add<Button>(Obj("No", parent: window.transform));
        // NoButton shares the second box and text with YesButton and also holds both buttons.
        no.onClick.AddListener(Add<NoButton>(no.gameObject, ("backGround", box2), ("messageText", text2), ("Yes", yes), ("No", no)).OnClickNo);
        Add<MessageWindowManager>(window, ("backGround", box), ("messageText", text), ("blackBack", black),
            ("backGround2", box2), ("messageText2", text2), ("Yes", yes), ("No", no));
    }

    /// <summary>The girl, with her camera.</summary>
    static GameObject Girl(float x, float y, float z)
    {
        // Tagged Player; Screen finds her by this name.
        GameObject girl = Obj("女の子", x, y, z, tag: "Player");
        // Not a trigger, so the stage triggers report her to their scripts.
        Add<Collider>(girl, ("size", new Vector3(1, 2, 1)));
        Add<Animator>(girl);
        Add<AudioSource>(girl);
        Add<AudioSource>(girl);
        // The run sound is a child that moves with her, and both effects are prefabs that the
        // script can clone.
        Add<wark>(girl, ("run", Add<AudioSource>(Obj("RunSound", x, y, z, girl.transform))),
            ("Hot", Effect("加熱エフェクト")), ("Cold", Effect("冷却エフェクト")));
        Add<MouseTurn>(girl);
        // The camera is 3 above and 8 behind her and follows her as a child; the filter colour is
        // what Graphics.Blit multiplies into the screen's colour.
        Add<PostEffect>(Obj("Camera", x, y + 3, z - 8, girl.transform), ("filter", new Material { color = new Color(0.8f, 0.9f, 1f) }));
        return girl;
    }

    /// <summary>The stage's canvas with the temperature bar, and the TemperatureManager.</summary>
    static Canvas Temperatures(GameObject girl)
    {
        GameObject ui = Obj("StageUI");
        GameObject bar = Obj("TempBar", parent: ui.transform);
        // The slider is on the bar's own object, beside the script that holds it.
        Add<TemperatureBar>(bar, ("_slider", Add<Slider>(bar)));
        Add<TemperatureManager>(Obj("TemperatureManager"), ("temperatureText", Add<Text>(Obj("TemperatureText", parent: bar.transform))),
            ("Player", girl), ("TempBar", bar));
        // The stage canvas is handed on to the goal script by Goal.
        return Add<Canvas>(ui);
    }

    static void Glass<T>(string glass, float x, float y, float z) where T : Component, new()
    {
        // The object is named and tagged "Grass"; the glass and its broken form are children at
        // the same spot.
        GameObject o = Obj("Grass", x, y, z, tag: "Grass");
        GameObject broken = Obj("割れたガラス", x, y, z, o.transform);
        // Inactive, so Find and the frame loop skip it until a script activates it.
        broken.SetActive(false);
        Add<T>(o, ("breakGrass", broken), ("grass", Obj(glass, x, y, z, o.transform)));
    }

    static void Goal<T>(float x, float y, float z, Canvas canvas) where T : Component, new()
    {
        // A trigger tagged Goal, holding the key's mesh and a timeline child with a
        // PlayableDirector.
        GameObject goal = Trigger(Obj("Goal", x, y, z, tag: "Goal"));
        GameObject timeline = Obj("Timeline", x, y, z, goal.transform);
        Add<PlayableDirector>(timeline);
        Add<T>(goal, ("mesh", Add<MeshRenderer>(Obj("Key", x, y, z, goal.transform))), ("playable", timeline), ("canvas", canvas));
    }

    static void Title()
    {
        MessageWindow();
        GameObject controls = Obj("ControlsCanvas");
        // The object names are those the click command matches.
        Button start = Add<Button>(Obj("Start")), control = Add<Button>(Obj("Controls")), exit = Add<Button>(Obj("Exit"));
        // TitleButton holds only the start button, plus the controls canvas and two audio sources
        // on that canvas's object.
        TitleButton title = Add<TitleButton>(Obj("TitleButton"), ("button", start), ("canvas", Add<Canvas>(controls)),
            ("audio1", Add<AudioSource>(controls)), ("audio2", Add<AudioSource>(controls)));
        start.onClick.AddListener(title.OnClickGameStart);
        control.onClick.AddListener(title.OnClickController);
        exit.onClick.AddListener(title.OnClickGameExit);
    }

    static void LoadScene()
    {
        MessageWindow();
        Add<LoadScenemanager>(Obj("LoadScenemanager"));
    }

    /// <summary>The water balls left and right, a teleporter at the foot of each, the doors and the gate ahead.</summary>
    static void StartStage()
    {
        MessageWindow();
        GameObject girl = Girl(0, 0, 0);
        Add<Text_Start>(Obj("Text_Start"));
        // The two balls sit 155 to each side at height 60; each teleporter is at ground level 140
        // to its side.
        Obj("玉", -155, 60, 0);
        Obj("玉 (1)", 155, 60, 0);
        // Both doors are children of the hinge at z 50, so turning or moving the hinge carries
        // them.
        GameObject hinge = Obj("Hinge", 0, 0, 50);
        Obj("Door", -5, 0, 50, hinge.transform);
        Obj("Door (1)", 5, 0, 50, hinge.transform);
        GameObject controller = Obj("StartStageController");
        Add<StartStageController>(controller, ("Player", girl), ("hinge", hinge), ("gate", Teleporter("ゲート", 0, 60)),
            ("Bom1", Effect("爆発").gameObject), ("Bom2", Effect("爆発 (1)").gameObject),
            ("Tereporter1", Teleporter("Teleporter1", -140, 0)), ("Tereporter2", Teleporter("Teleporter2", 140, 0)),
            ("Bom", Add<AudioSource>(controller)), ("Doa", Add<AudioSource>(controller)));
    }

    static GameObject Teleporter(string name, float x, float z)
    {
        GameObject t = Trigger(Obj(name, x, 0, z));
        // Every teleporter is given "LoadScene" as its next scene.
        Add<Teleporter>(t, ("nextScene", "LoadScene"));
        return t;
    }

    /// <summary>Ahead of the girl along z: the sign, the ices, the glass and the key-shaped pool of the goal.</summary>
    static void Stage1()
    {
        MessageWindow();
        GameObject girl = Girl(0, 0, 0);
        Canvas canvas = Temperatures(girl);
        Obj("看板", 0, 0, 30);
        Add<Rigidbody>(Holder<IceBlock>("氷_0", "ice", "Model2", 0, 0, 60));
        Glass<Grass>("ガラス", 0, 0, 100);
        // The name contains an ideographic space, written as an escape.
        Add<Rigidbody>(Holder<IceBlock2_Stage1>("氷\u3000代わり", "ice", "Model1", 0, 0, 130));
        Add<Destroy_Wood>(Obj("wood", 0, 8, 130));
        Add<Rigidbody>(Holder<IceBlock3_Stage1>("氷_1", "ice", "Model3", 0, 0, 160));
        Add<Rigidbody>(Holder<IceBlock4_Stage1>("氷柱", "ice", "Model4", 0, 0, 200));
        Holder<disappear>("disappear", "block", "DisappearBlock", 10, 0, 220);
        Holder<freeze>("freeze", "block", "FreezeBlock", -10, 0, 220);
        Goal<Goal>(0, 0, 240, canvas);
        Add<Text_Stage1>(Obj("Text_Stage1"));
    }

    /// <summary>
    /// From the girl along z: an ice to take, the glass, the big ice, an ice, the bucket, an ice, the box, its
    /// doors and the elevator; the elevator's top leads on to the ice bridge and the goal.
    /// </summary>
    static void Stage2()
    {
        MessageWindow();
        GameObject girl = Girl(0, 0, -150);
        Canvas canvas = Temperatures(girl);
        ParticleSystem itemGet = Effect("ItemGetEffect");
        // Three small ices share one ItemGetEffect prefab, each with its own ItemCount and sound.
        foreach (float z in new float[] { -114, -6, 66 })
        {
            GameObject ice = Obj("小さい氷", 0, 0, z);
            Add<ItemCount>(ice, ("Player", girl), ("ItemGetEffect", itemGet), ("Fwa_n", Add<AudioSource>(ice)));
        }
        Glass<Grass_Stage2>("ガラス1", 0, 0, -78);
        Add<Rigidbody>(Holder<IceBlock_Stage2>("氷 (2)", "ice", "Model1", 0, 0, -42, "Ice"));
        GameObject bucket = Obj("バケツ", 0, 0, 30);
        Add<GetBucket>(bucket, ("Player", girl), ("ItemGetEffect", itemGet), ("Far_n", Add<AudioSource>(bucket)));
        GameObject box = Obj("箱", 0, 0, 102, tag: "ItemBox");
        // Stored as 270 degrees about x, since the transform wraps -90 into the range 0 to 360.
        box.transform.eulerAngles = new Vector3(-90, 0, 0);
        GameObject hinges = Obj("Hinges", 0, 0, 120);
        Obj("Door", -5, 0, 120, hinges.transform);
        Obj("Door (1)", 5, 0, 120, hinges.transform);
        // heatPower must be a float, because the field is set by reflection and a double would not
        // convert.
        Add<UseItem>(box, ("items", Obj("Items", 0, 0, 102, box.transform)), ("plane", Obj("Plane", 0, 20, 102)), ("player", girl),
            ("heatPower", 0.05f), ("hinges", hinges), ("Doa", Add<AudioSource>(box)));
        GameObject elevator = Obj("エレベーター", 0, 0, 138, tag: "Steam");
        // Set through Add's property fallback, since enabled is a property.
        Add<Animator>(Obj("ElevatorCage", 0, 0, 138, elevator.transform), ("enabled", false));
        Add<MoveStesmMachine>(elevator, ("Player", girl), ("SteamEffect", Effect("蒸気")), ("Elevator", Add<AudioSource>(elevator)));
        // The bridge and the goal sit at height 15, x -6, past the elevator at z 138.
        GameObject bridge = Obj("IceBredge", -6, 15, 215);
        MeshRenderer mesh = Add<MeshRenderer>(Obj("Ice", -6, 15, 215, bridge.transform));
        Add<MeshCollider>(Obj("Collider", -6, 15, 215, bridge.transform));
        Add<IceBredge>(bridge, ("mesh", mesh));
        Goal<Goal_Stage2>(-6, 15, 250, canvas);
        Add<Text_Stage2>(Obj("Text_Stage2"));
    }

    static void ClearStage()
    {
        MessageWindow();
        GameObject girl = Girl(0, 0, -80);
        Add<Text_ClearStage>(Obj("Text_ClearStage"));
        Add<ClearMovie_Move>(Obj("ClearMovie_Move"), ("Girl", girl));
        // The balloon is a prefab; InstanceBullon clones it with its MoveBallun script, and each
        // copy gets its own Awake and Start.
        GameObject balloon = Engine.Prefab(Obj("気球", 0, 40, 100));
        Add<MoveBallun>(balloon);
        Add<InstanceBullon>(Obj("InstanceBullon"), ("Bullon", balloon));
    }

    static void ClearMovie()
    {
        MessageWindow();
        // Named and tagged like the girl, so Screen prints its position while it is active, but it
        // carries only Destroy_Girl.
        Add<Destroy_Girl>(Obj("女の子", tag: "Player"));
        // The text and both images start fully transparent, so Screen prints the text only once a
        // script raises its alpha.
        var clear = new Color(1, 1, 1, 0);
        Add<Alpha>(Obj("Alpha"), ("Cooldown", Add<Text>(Obj("Cooldown"), ("text", "(ending text)"), ("color", clear))),
            ("Image1", Add<RawImage>(Obj("Image1"), ("color", clear))), ("Image2", Add<RawImage>(Obj("Image2"), ("color", clear))));
    }
}
