// Stand-in for the Unity player, which is not rebuilt: a console program that builds each scene's
// objects, runs the scripts' Start and Update frame by frame, turns typed commands into key presses
// and clicks, and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    const float gravity = 9.81f;
    readonly TextWriter output;
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>Player1 and Player2, each with the speed at which it is falling.</summary>
    readonly Dictionary<GameObject, float> bodies = new Dictionary<GameObject, float>();
    GameObject ground;
    float groundSize;
    string scene;
    /// <summary>False from a scene's load until its first frame has run, for the screen shows no scene before that.</summary>
    bool shown;

    public bool Running { get; private set; } = true;

    public Host(TextWriter output)
    {
        this.output = output;
        AudioSource.output = output;
        Application.quitting = false;
        Load("MainMenu");
        Frame(null);
        Print();
    }

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host host = new Host(Console.Out);
        string line;
        while (host.Running && (line = Console.ReadLine()) != null)
            host.Command(line);
    }

    /// <summary>Carries out one typed command, then prints the screen.</summary>
    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode key = default;
        bool keyed = words.Length > 1 && Enum.GetNames(typeof(KeyCode)).Contains(words[1]) && Enum.TryParse(words[1], out key);
        bool timed = float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0;
        int frames = (int)Math.Round(seconds / Time.deltaTime);
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2:
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    output.WriteLine("no active button " + words[1]);
                    break;
                }
                button.onClick.Invoke();
                Frame(null);
                break;
            case "press" when words.Length == 2 && keyed:
            case "hold" when words.Length == 3 && keyed && timed:
                // The key is down, then let go on the next frame; as after a click, the frame after
                // the scripts saw it runs before the screen is printed.
                for (int i = 0; i < (words.Length == 2 ? 1 : Math.Max(frames, 1)); i++)
                    Frame(key);
                Frame(null);
                Frame(null);
                break;
            case "wait" when words.Length == 2 && timed:
                for (int i = 0; i < frames; i++)
                    Frame(null);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        while (Running && !shown)
            Frame(null);
        if (Running)
            Print();
    }

    /// <summary>One frame of Unity's loop, with key down or no key held.</summary>
    void Frame(KeyCode? down)
    {
        if (!Running)
            return;
        shown = true;
        Input.released.Clear();
        Input.released.UnionWith(Input.held.Where(k => k != down));
        Input.held.Clear();
        if (down != null)
            Input.held.Add(down.Value);
        List<MonoBehaviour> scripts = GameObject.all.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour script in scripts)
            if (started.Add(script))
                Call(script, "Start");
        foreach (MonoBehaviour script in scripts)
            Call(script, "Update");
        Fall();
        if (Application.quitting)
            Running = false;
        else if (Application.sceneToLoad != null)
            Load(Application.sceneToLoad);
    }

    static void Call(MonoBehaviour script, string method) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);

    /// <summary>Unity's physics in its plainest form: a body falls while its x and z lie off the ground.</summary>
    void Fall()
    {
        foreach (GameObject body in bodies.Keys.ToList())
        {
            Vector3 p = body.transform.position, g = ground.transform.position, scale = ground.transform.localScale;
            bool onGround = Math.Abs(p.x - g.x) <= groundSize * Math.Abs(scale.x) / 2
                && Math.Abs(p.z - g.z) <= groundSize * Math.Abs(scale.z) / 2;
            float speed = onGround ? 0 : bodies[body] + gravity * Time.deltaTime;
            bodies[body] = speed;
            body.transform.position = p - Vector3.up * (speed * Time.deltaTime);
        }
    }

    /// <summary>Replaces the scene: every object goes, statics stay.</summary>
    void Load(string name)
    {
        Application.sceneToLoad = null;
        GameObject.all.Clear();
        started.Clear();
        bodies.Clear();
        scene = name;
        shown = false;
        switch (name)
        {
            case "MainMenu":
                MainMenu menu = Make("Canvas").AddComponent<MainMenu>();
                menu.source = menu.gameObject.AddComponent<AudioSource>();
                menu.click = new AudioClip { name = "click" };
                Add<Button>("Button_Play", "Button_Exit", "toSettings", "toAbout", "Psettings/Breloadscore");
                Add<Text>("Psettings/scores");
                Add<Image>("Psettings", "Pabout");
                break;
            case "Select":
                Make("Canvas").AddComponent<Select>();
                Add<Button>("m1", "m2", "m3", "mr", "mf", "toMenu");
                break;
            case "Game1":
                Body("Player1", -1, 0.5f).AddComponent<Player1>();
                Body("Player2", 1, 0.5f).AddComponent<Player2>();
                Ground("Plane", 10);
                Make("Canvas").AddComponent<Game1>();
                Add<Image>("Player1_state", "Player2_state", "Player1_Skill2", "Player2_Skill2");
                Add<Text>("Player1_Skill1_CoolTime", "Player1_Skill2_CoolTime", "Player2_Skill1_CoolTime", "Player2_Skill2_CoolTime");
                Add<Button>("toMenu", "Game1Help");
                Panels();
                break;
            case "Game2":
                Make("Main Camera").AddComponent<Game2>();
                Board();
                Add<Text>("Card0c", "Card1c", "Card2c", "Card3c", "Card4c", "Card5c", "cardcount", "energypoint", "stepcount", "step");
                Add<Image>("lock1", "lock2", "lock3", "lock4", "lock5", "lock6", "Ready");
                Add<Button>("toMenu", "Game2Help");
                Panels();
                break;
            case "Game3":
                Make("Canvas").AddComponent<Game3>();
                Board();
                Add<Text>("stoptip", "energypoint", "step", "stepcount");
                Add<Button>("toMenu", "Game2Help");
                Panels();
                break;
        }
    }

    /// <summary>The object at path, made with the parents that the path shows where they are missing.</summary>
    static GameObject Make(string path)
    {
        GameObject made = GameObject.all.Find(o => o.path == path);
        if (made != null)
            return made;
        int cut = path.LastIndexOf('/');
        Transform parent = cut > 0 ? Make(path.Substring(0, cut)).transform : null;
        made = new GameObject(path.Substring(cut + 1));
        made.transform.SetParent(parent);
        return made;
    }

    /// <summary>Gives each of the named objects on the Canvas a component T.</summary>
    static void Add<T>(params string[] names) where T : Component, new()
    {
        foreach (string name in names)
            Make("Canvas/" + name).AddComponent<T>();
    }

    GameObject Body(string name, float x, float scale)
    {
        GameObject body = Make(name);
        body.transform.position = new Vector3(x, 1, 0);
        body.transform.localScale = new Vector3(scale, scale, scale);
        bodies[body] = 0;
        return body;
    }

    void Ground(string name, float size)
    {
        ground = Make(name);
        groundSize = size;
    }

    /// <summary>Game2's and Game3's board with its players and the seven card slots.</summary>
    void Board()
    {
        Body("Player1", -2, 1);
        Body("Player2", 2, 1);
        Ground("Board", 7);
        Add<Image>("Card1", "Card2", "Card3", "Card4", "Card5", "Card6", "Card0");
    }

    /// <summary>Each stage's end panel and help panel.</summary>
    static void Panels()
    {
        Add<Image>("Panel", "Panelh");
        Add<Text>("Panel/ftext", "Panel/winner", "Panel/score");
    }

    /// <summary>The screen: the scene, the active texts and images, and where each object off the Canvas stands.</summary>
    void Print()
    {
        output.WriteLine("scene " + scene);
        foreach (GameObject o in GameObject.all.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            if (text != null)
                output.WriteLine("text " + o.path + ": " + text.text.Replace("\n", "\\n"));
            Image image = o.GetComponent<Image>();
            if (image != null)
                output.WriteLine("image " + o.path + ": " + (image.sprite == null ? "blank" : image.sprite.name));
            if (!(o.path + "/").StartsWith("Canvas/"))
                output.WriteLine(o.path + " at " + Show(o.transform.position) + " scale " + Show(o.transform.localScale));
        }
    }

    static string Show(Vector3 v) =>
        string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
}
