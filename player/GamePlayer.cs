/*
 * Runs the game from typed commands. The constructor points the engine at the data folder, the
 * screen size and the resources, and registers the scenes; Start then loads Splash. Execute turns
 * each line into pointer input, a key press, a direct method call or a printout. Tap and Drag
 * reach only active objects and press at their collider's centre as the main camera projects it.
 * Call and Show go through Find, which also reaches inactive objects. The commands that advance
 * time do so only through Engine.Frame or Engine.Run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine host's part: it registers the scenes, starts the game at Splash, runs frames at a
/// fixed step and turns typed commands into the pointer, the back key and the device's calls.
/// </summary>
public class GamePlayer
{
    public GamePlayer(string dataFolder, int width, int height, string serverPath, string resources, TextWriter output)
    {
        Engine.Reset();
        Engine.output = output;
        Application.persistentDataPath = dataFolder;
        Application.dataPath = Path.Combine(dataFolder, "app");
        // CreateDirectory does nothing when the folder already exists, so a data folder from an
        // earlier run is kept as it is.
        Directory.CreateDirectory(dataFolder);
        Screen.width = width;
        Screen.height = height;
        Resources.root = resources;
        Scenes.Register(serverPath);
    }

    public bool Quit => Application.isQuitting;

    public void Start() => Engine.LoadScene("Splash");

    /// <summary>Runs one command; false for one it does not know or an object it can't find.</summary>
    public bool Execute(string line)
    {
        // A path with a space in it ("Main Camera") is written in double quotes.
        string[] words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|\\S+")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // Words come from the regex above: a quoted run becomes one word without its quotes, so
        // tap "Main Camera" gives two words. Blank lines and lines starting with # count as done,
        // so a command script can hold comments.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            switch (words[0])
            {
                case "tap": return Tap(words[1]);
                case "drag": return Drag(words[1], Number(words[2]), Number(words[3]));
                // The key is held for one frame and released in the next, so the press and the
                // release each land in a frame of their own.
                case "key":
                    var key = Enum.Parse<KeyCode>(words[1]);
                    Input.PressKey(key);
                    Engine.Frame();
                    Input.ReleaseKey(key);
                    Engine.Frame();
                    return true;
                case "wait":
                    Engine.Run(Number(words[1]));
                    return true;
                // Everything after the method name is joined back with single spaces as one
                // argument. With no words left it is empty, and Call then looks for a method
                // without parameters.
                case "call": return Call(words[1], words[2], string.Join(" ", words.Skip(3)));
                case "show": return Show(words[1]);
            }
        }
        catch (IndexOutOfRangeException)
        {
            // This is reached when a command has fewer words than it reads, e.g. "drag Button"
            // without its two offsets.
            Say("missing argument: " + line);
            return false;
        }
        // Every case returns, so only a first word that no case matches falls through to here.
        Say("unknown command: " + line);
        return false;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse as one half whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    void Say(string text) => Engine.output.WriteLine("[player] " + text);

    /// <summary>The object at that path or of that name, active ones first.</summary>
    public static GameObject Find(string path)
    {
        // GameObject.Find sees only active objects. The fallback scans every object and matches
        // whole trailing names: with a slash put before both sides, "Watch" matches
        // ".../Image/Watch" but not ".../Image/StopWatch", and "/Glavni/" is trimmed to "Glavni".
        return GameObject.Find(path) ?? Engine.AllObjects().FirstOrDefault(g => ("/" + PathOf(g)).EndsWith("/" + path.Trim('/')));
    }

    /// <summary>
    /// Builds the path from the root down by recursing on the parent, e.g.
    /// "Characters/Holder/ScrollRect".
    /// </summary>
    public static string PathOf(GameObject go) =>
        go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    bool Pointer(string name, out Vector3 screen)
    {
        screen = Vector3.zero;
        // Only an active object can be pointed at, unlike the Find used by call and show.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Say("no active object " + name);
            return false;
        }
        Vector3 point = go.transform.position;
        var box = go.GetComponent<BoxCollider>();
        var box2 = go.GetComponent<BoxCollider2D>();
        // The press lands on the collider's centre in world space rather than the pivot. A 3D box
        // wins over a 2D one, and with neither the object's position is used.
        if (box != null) point = go.transform.TransformPoint(box.center);
        else if (box2 != null) point = go.transform.TransformPoint(box2.offset);
        screen = Camera.main.WorldToScreenPoint(point);
        // Depth is dropped so the value reads like a pointer's screen coordinates.
        screen.z = 0;
        return true;
    }

    bool Tap(string name)
    {
        if (!Pointer(name, out Vector3 screen)) return false;
        Input.mousePosition = screen;
        // Press and release each get a frame, so the tap is seen down in one frame and up in the
        // next.
        Input.PressMouse();
        Engine.Frame();
        Input.ReleaseMouse();
        Engine.Frame();
        return true;
    }

    bool Drag(string name, float dx, float dy)
    {
        if (!Pointer(name, out Vector3 screen)) return false;
        Input.mousePosition = screen;
        Input.PressMouse();
        Engine.Frame();
        // Five equal steps: with dx 100 the pointer sits at +20, +40, +60, +80 and +100, one frame
        // each, before the release.
        const int steps = 5;
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = screen + new Vector3(dx * i / steps, dy * i / steps, 0);
            Engine.Frame();
        }
        Input.ReleaseMouse();
        Engine.Frame();
        return true;
    }

    /// <summary>What a UI button's OnClick or the device's UnitySendMessage does: the method on the object's scripts, the argument turned into its parameter's type.</summary>
    bool Call(string path, string method, string arg)
    {
        GameObject go = Find(path);
        // When no scene object has that path, the path is tried as the name of a game class.
        object[] targets = go != null ? go.GetComponents<MonoBehaviour>() : GameClass(path);
        foreach (object target in targets)
        {
            // Public and private instance methods count. The parameter count must be one when an
            // argument was given and zero otherwise, and among one-parameter matches, those taking
            // an IEnumerator sort last.
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method && x.GetParameters().Length == (arg.Length > 0 ? 1 : 0))
                .OrderBy(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(System.Collections.IEnumerator) ? 1 : 0).FirstOrDefault();
            if (m == null) continue;
            object[] args = m.GetParameters().Select(p => Convert(arg, p.ParameterType)).ToArray();
            try
            {
                object result = m.Invoke(target, args);
                // An enumerator returned by a MonoBehaviour is started as a coroutine so it runs
                // over later frames. One returned by a plain class is dropped.
                if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the method is logged, and the command still counts as
                // done.
                Debug.LogException(e.InnerException);
            }
            // Only the first script with a matching method is called.
            return true;
        }
        Say("no " + method + " on " + path);
        return false;
    }

    /// <summary>A plain class of the game (LoadingMenu) is made for the call, as the code that uses it would.</summary>
    static object[] GameClass(string name)
    {
        Type type = typeof(GlavnaBiranje).Assembly.GetType(name);
        // Components are left out because Activator does not make them. An empty list makes Call
        // report that no method was found.
        return type != null && !typeof(Component).IsAssignableFrom(type) ? new[] { Activator.CreateInstance(type) } : new object[0];
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(int)) return int.Parse(arg);
        if (type == typeof(float)) return Number(arg);
        if (type == typeof(bool)) return bool.Parse(arg);
        // Any other type reads the argument as an object path: the object itself for a GameObject
        // parameter, otherwise its component of that type, or null when nothing is found.
        GameObject go = Find(arg);
        return type == typeof(GameObject) ? go : go?.GetComponent(type);
    }

    bool Show(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            Say("no object " + path);
            return false;
        }
        var o = Engine.output;
        o.WriteLine($"{PathOf(go)}: active={go.activeInHierarchy} self={go.activeSelf} position={go.transform.position} scale={go.transform.localScale}");
        // Skip(1) leaves out the first component, in Unity the Transform, whose position and scale
        // the line above already prints.
        foreach (var c in go.GetComponents<Component>().Skip(1))
            o.WriteLine("  " + c.GetType().Name + " " + State(c));
        return true;
    }

    static string Sprite(Sprite s) => s == null ? "none" : $"{s.name} {s.rect.width}x{s.rect.height}" + (s.resourcePath != null ? " (" + s.resourcePath + ")" : "");

    static string State(Component c)
    {
        // Order matters. SpriteRenderer comes before its base Renderer, and Behaviour comes last
        // so that AudioSource, Animator, Animation and Camera keep their own lines. A component
        // that no case matches prints nothing after its name.
        switch (c)
        {
            case SpriteRenderer r: return $"sprite={Sprite(r.sprite)} layer={r.sortingLayerName} order={r.sortingOrder}";
            case Renderer r: return $"layer={r.sortingLayerName} order={r.sortingOrder} texture={(r.material.mainTexture == null ? "none" : r.material.mainTexture.width + "x" + r.material.mainTexture.height)}";
            case UnityEngine.UI.Image i: return $"sprite={Sprite(i.sprite)}";
            case UnityEngine.UI.Text t: return $"text=\"{t.text}\" fontSize={t.fontSize} lineSpacing={t.lineSpacing}";
            case TextMesh t: return $"text=\"{t.text}\" color={t.color}";
            case UnityEngine.UI.Scrollbar s: return $"value={s.value:0.###}";
            case AudioSource a: return $"enabled={a.enabled} playing={a.isPlaying} played={a.timesPlayed} clip={a.clip?.name ?? "none"} volume={a.volume:0.##}";
            case Animator a: return $"enabled={a.enabled} state={a.state} triggers=[{string.Join(", ", a.triggers)}]";
            case Animation a: return $"enabled={a.enabled} played={a.lastPlayed ?? "none"}";
            case BoxCollider b: return $"enabled={b.enabled}";
            case ParticleSystem p: return $"playing={p.isPlaying} alive={p.IsAlive()} emission={p.enableEmission}";
            case Camera k: return $"orthographicSize={k.orthographicSize} orthographic={k.orthographic}";
            case Behaviour b: return $"enabled={b.enabled}";
        }
        return string.Empty;
    }
}
