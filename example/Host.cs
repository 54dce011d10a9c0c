// The host's part of the Unity engine, which is not rebuilt: it builds the build scenes 0-4 with the game's own
// components (engine scenes are not written: every reference a scene leaves unset is a blank placeholder of its
// type, named after its field), drives the frame loop, and turns a player's typed commands into what the engine
// would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds scenes from the game's components, linking unset serialized references by field name, and
/// turns each command into engine calls and at least one frame.
/// </summary>
public class Host
{
    public const float FrameSeconds = 0.02f;
    static readonly string[] Sounds = { "bgmusic", "bgmusicbeauty", "heart", "continue", "gameover", "eat", "jump", "result", "menuload", "click", "usecoin", "error" };
    readonly TextWriter output;
    /// <summary>
    /// The current scene's objects by name, so every field asking for one name and a fitting type
    /// shares one object.
    /// </summary>
    readonly Dictionary<string, Object> references = new Dictionary<string, Object>();
    /// <summary>
    /// Objects listed by show, in the order they were added; those since destroyed or inactive in
    /// the hierarchy are skipped.
    /// </summary>
    readonly List<GameObject> shown = new List<GameObject>();

    public Host(TextWriter output)
    {
        this.output = output;
        Engine.Reset();
        Engine.Print = output.WriteLine;
        // BuildScene is set before the load because LoadScene only records the request; the frame
        // after it calls Build(0) at its end.
        Engine.BuildScene = Build;
        SceneManager.LoadScene(0);
        Engine.Frame(FrameSeconds);
    }

    public void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "click":
                    // A missing second word throws, and the catch below prints it; the argument
                    // word is optional and null when absent.
                    Click(words[1], words.ElementAtOrDefault(2));
                    break;
                case "touch":
                    Touch(words[1]);
                    break;
                case "drag":
                    Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    // Runs frames while more than half a frame is left: wait 0.1 runs five frames
                    // (0.1, 0.08, 0.06, 0.04, 0.02 left), and wait 0 or a negative time runs none.
                    for (float left = float.Parse(words[1], CultureInfo.InvariantCulture); left > FrameSeconds / 2; left -= FrameSeconds)
                        Engine.Frame(FrameSeconds);
                    break;
                case "show":
                    Engine.Frame(FrameSeconds);
                    output.WriteLine("scene " + Engine.Scene);
                    foreach (var o in shown.Where(o => o != null && o.activeInHierarchy))
                        output.WriteLine(o.name + Describe(o));
                    break;
                default:
                    output.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>
    /// Text comes before fill amount, which comes before position: an Image at fill 0.5 prints ':
    /// 0.50'.
    /// </summary>
    static string Describe(GameObject o) =>
        o.GetComponent<TMP_Text>() is TMP_Text text ? ": " + text.text
        : o.GetComponent<Image>() is Image image ? ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
        : o.GetComponent<Rigidbody>() != null ? " at " + o.transform.position : "";

    // A button calls a public method of the loaded scene's component, or a static one of the game's classes.
    void Click(string target, string argument)
    {
        int dot = target.LastIndexOf('.');
        // The text before the last dot names a type of the game's assembly and the rest a public
        // method: Menu.X is type Menu, method X.
        var type = typeof(GameManager).Assembly.GetType(target[..Math.Max(dot, 0)]);
        var method = type?.GetMethod(target[(dot + 1)..]);
        // An instance method is called on the first component of that type on an active object; a
        // static method needs none.
        var component = type == null ? null : Engine.Find(type);
        if (method == null || !method.IsStatic && component == null)
        {
            output.WriteLine("no button " + target + " in scene " + Engine.Scene);
            return;
        }
        // Every parameter receives the same word: enums parse by member name, others convert with
        // the invariant culture, and a missing word for a value-type parameter throws.
        var arguments = method.GetParameters().Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, argument)
            : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // Without DoNotWrapExceptions, Do would print a TargetInvocationException's message
        // instead of the game's own.
        method.Invoke(method.IsStatic ? null : component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        Engine.Frame(FrameSeconds);
    }

    // The ball meets an object, as the physics engine would report it.
    void Touch(string what)
    {
        var ball = Object.FindObjectOfType<BallController>();
        if (ball == null || !new[] { "diamond", "bluediamond", "jumper", "Death", "goal" }.Contains(what))
        {
            output.WriteLine("nothing to touch: " + what);
            return;
        }
        // The goal gets a trigger message carrying the ball's collider; Death reaches the ball as
        // a collision from an object tagged Death whose parent is a new object named enemy;
        // diamonds and jumpers come as triggers from a new tagged object, which stays in the scene
        // until the next load.
        if (what == "goal")
            Object.FindObjectOfType<Goal>().gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        else if (what == "Death")
        {
            var enemy = new GameObject("enemy");
            var part = new GameObject(what) { tag = what };
            part.transform.parent = enemy.transform;
            ball.gameObject.SendMessage("OnCollisionEnter", new Collision(part));
        }
        else
            ball.gameObject.SendMessage("OnTriggerEnter", new GameObject(what) { tag = what }.AddComponent<Collider>());
        Engine.Frame(FrameSeconds);
    }

    // The finger goes down, moves by (dx, dy) over ten frames, and is lifted.
    void Drag(float dx, float dy)
    {
        // Frames 0 to 10 hold the finger, moving it a tenth of the way each frame, and frame 11
        // lifts it: drag 100 0 presses at (500, 1000), passes (550, 1000) at frame 5 and lifts at
        // (600, 1000); Input.down is true only on frame 0.
        var start = new Vector3(500, 1000, 0);
        for (int i = 0; i <= 11; i++)
        {
            Engine.Touch(i <= 10, start + new Vector3(dx, dy, 0) * (Math.Min(i, 10) / 10f));
            Engine.Frame(FrameSeconds);
        }
    }

    void Build(int scene)
    {
        // Runs at the end of a frame after every object not kept by DontDestroyOnLoad is gone, so
        // names are cleared and a new scene never links to the last one's objects; any other index
        // builds nothing.
        references.Clear();
        shown.Clear();
        switch (scene)
        {
            case 0:
                Add<AudioManager>(null, ("sounds", Sounds.Select(name => new Sound
                {
                    name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1, loop = name.StartsWith("bgmusic"),
                }).ToArray()));
                Add<transationscreen>();
                break;
            case 1:
                // References made before Add are what Add links same-named fields to, so the
                // rating parent and its children must exist first; the parent starts inactive,
                // which leaves its children inactive in the hierarchy.
                var rate = Reference<GameObject>("parant");
                rate.SetActive(false);
                foreach (var star in new[] { "r1", "r2", "r3", "r4", "r5" })
                    Reference<GameObject>(star, rate);
                foreach (var text in new[] { "trt1", "trt2", "btn_txt" })
                    Reference<TextMeshProUGUI>(text, rate);
                Reference<GameObject>("waitscreen").SetActive(false);
                Add<MenuLoader>();
                Add<Menu>();
                Add<GetVideoAndWhiting>();
                Add<ratemanager>();
                break;
            case 2:
                var camera = new GameObject("camera");
                camera.AddComponent<Camera>();
                references["rigid"] = camera.AddComponent<Rigidbody>();
                // Fifteen colours from (0, 0.5, 1) to (1, 0.5, 0); i = 7 gives (0.5, 0.5, 0.5).
                // The one array is shared by all four fields.
                var colours = Enumerable.Range(0, 15).Select(i => new Color(i / 14f, 0.5f, 1 - i / 14f)).ToArray();
                references["cameraController"] = Add<CameraController>(camera, ("Background", colours), ("Floor", colours), ("Good", colours), ("Death", colours));
                var ball = new GameObject("ball");
                ball.transform.position = new Vector3(0, 0, 5);
                var body = ball.AddComponent<Rigidbody>();
                body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
                ball.AddComponent<Collider>();
                references["rb"] = body;
                references["ballobj"] = ball;
                Reference<TextMeshProUGUI>("txtui3", Reference<GameObject>("PanelHeart"));
                references["ball"] = Add<BallController>(ball);
                var goal = new GameObject("goal");
                goal.transform.position = new Vector3(0, 0, 300);
                goal.AddComponent<Collider>();
                Add<Goal>(goal);
                references["goalTransform"] = goal.transform;
                shown.AddRange(new[] { camera, ball });
                foreach (var help in new[] { "t1", "t2" })
                    Reference<GameObject>(help, Reference<GameObject>("HelpTextes"));
                // Each Add runs that component's Awake at once, so components added earlier in a
                // scene are already awake when later ones wake.
                Add<GameManager>();
                Add<GameView>();
                Add<lvl_load>();
                Add<helptranslator>();
                Add<StandardBannerScene>();
                Add<Menu>();
                break;
            case 3:
                Add<SetLoader>();
                Add<Menu>();
                break;
            case 4:
                Add<InAppStore>(null, ("products", new[] { "d1", "d2", "d3", "b1", "b2", "b3" }.Select(id => new Product { productId = id, type = Product.ProductType.Consumable }).ToArray()));
                Reference<GameObject>("panel").SetActive(false);
                var payment = Reference<GameObject>("payment panel");
                payment.SetActive(false);
                // ZarinpalExample's panel field gets the payment panel, not the object named panel
                // made above.
                Add<ZarinpalExample>(null, ("panel", payment));
                Add<Menu>();
                break;
        }
    }

    // Adds a component with the given fields set and every other serialized reference linked to the scene's
    // object of that field name, or to a new blank placeholder; Awake comes after, as when a scene loads.
    T Add<T>(GameObject go = null, params (string name, object value)[] fields) where T : Component
    {
        // Fields are set while the object is inactive, so AddComponent cannot call Awake early;
        // SetActive(active) then wakes it, and an object passed in inactive stays asleep until
        // activated.
        go ??= new GameObject(typeof(T).Name);
        bool active = go.activeSelf;
        go.SetActive(false);
        var component = go.AddComponent<T>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (var (name, value) in fields)
            typeof(T).GetField(name, Members).SetValue(component, value);
        // Only public or SerializeField fields of a UnityEngine.Object type that are still null
        // are linked, so given values and initialisers stay; array fields are never linked.
        foreach (var f in typeof(T).GetFields(Members))
            if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(component) == null)
                f.SetValue(component, Reference(f.FieldType, f.Name));
        go.SetActive(active);
        return component;
    }

    T Reference<T>(string name, GameObject parent = null) where T : Object => (T)Reference(typeof(T), name, parent);

    Object Reference(Type type, string name, GameObject parent = null)
    {
        // A name held by an object of another type is not reused: a new object is made and
        // replaces it in references.
        if (references.TryGetValue(name, out var found) && type.IsInstanceOfType(found))
            return found;
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return references[name] = asset;
        }
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        shown.Add(go);
        // A new GameObject already has a Transform, so a Transform field gets that one instead of
        // a second.
        return references[name] = type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
    }
}
