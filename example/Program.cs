// The start: plays the engine's part for the game's scripts on the stand-in engine. It builds the
// scenes (Scenes.cs), starts at scene 0 with focus, and reads one command a line from standard
// input until "quit" or the end of input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host-side driver: every command goes through Execute, so tests can feed lines and capture the
/// output without a console.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Stops on end of input (ReadLine gives null) or on "quit". Either way Engine.Quit then
        // sends OnApplicationQuit to every live script.
        while ((line = Console.ReadLine()) != null && Execute(line, Console.Out)) { }
        Engine.Quit();
    }

    public static void Start()
    {
        // Loads build-list index 0 ("Menu") and wakes its scripts without OnLevelWasLoaded. Start
        // and Update run only once the first "frames" command advances time.
        Engine.Start(Scenes.BuildList, Scenes.Build);
        Engine.Focus(true);
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        // Runs of spaces collapse, so "touch  0 began" still splits into three words. A blank line
        // is skipped and keeps the loop going.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        // Parses with the invariant culture, so "1.5" reads the same under any locale. A missing
        // word throws IndexOutOfRangeException, which the catch below reports.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "scene": Engine.Load(w[1]); break;
                // Each frame is 1/30 s, so "frames 30" moves Time.time on by one second at
                // timeScale 1. A count of zero or less runs no frame.
                case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(1 / 30f); break;
                case "touch":
                    // Format: touch id phase x y dx dy. The phase is matched case-insensitively,
                    // so "began" works. The touch lasts one frame only, because Engine.Frame
                    // clears the list after it.
                    Engine.touches.Add(new Touch {
                        fingerId = int.Parse(w[1]), phase = Enum.Parse<TouchPhase>(w[2], true),
                        position = new Vector2(F(3), F(4)), deltaPosition = new Vector2(F(5), F(6))
                    });
                    break;
                case "mouse":
                    // Only the word "up" releases the button. Anything else is read as x and y, so
                    // "mouse 100 200" presses at (100, 200); releasing keeps the last position.
                    Engine.mouseDown = w[1] != "up";
                    if (Engine.mouseDown) Engine.mousePosition = new Vector3(F(1), F(2), 0);
                    break;
                case "click":
                    Button button = Find(w[1]).GetComponent<Button>();
                    if (button == null || !button.interactable) output.WriteLine(w[1] + " is no button that can be pressed");
                    else button.onClick.Invoke();
                    break;
                // Every word after the method name is passed on as an argument string.
                case "call": Call(Find(w[1]), w[2], w.Skip(3).ToArray(), output); break;
                // Both objects get the message; Engine.Trigger adds a Collider to either one that
                // lacks it.
                case "enter": Engine.Trigger(Find(w[1]), Find(w[2]), true); break;
                case "exit": Engine.Trigger(Find(w[1]), Find(w[2]), false); break;
                case "collide": Engine.Collide(Find(w[1]), Find(w[2])); break;
                case "focus": Engine.Focus(w[1] == "on"); break;
                case "show":
                    if (w.Length > 1) Show(Find(w[1]), output);
                    else Show(output);
                    break;
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps script exceptions in TargetInvocationException, so the inner
            // message is shown. Any failure, such as an unknown object or a bad number, is printed
            // and the loop goes on.
            output.WriteLine("cannot do '" + line + "': " + (e.InnerException ?? e).Message);
        }
        return true;
    }

    /// <summary>
    /// Turns a missing name into an exception, so each command reports it through the catch in
    /// Execute rather than failing later on null.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Calls a public method of a component on the object, as a scene event does, and prints what it returns.</summary>
    static void Call(GameObject target, string method, string[] args, TextWriter output)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Matches on name and parameter count only. The first component, and its first such
            // method from GetMethods, wins; later components are not tried after a match.
            MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // A GameObject parameter takes an object name and resolves it with Find. Other types
            // convert from the word, so "2" becomes an int and "0.5" a float.
            object[] values = m.GetParameters().Select((p, i) => p.ParameterType == typeof(GameObject) ? Find(args[i])
                : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result = m.Invoke(script, values);
            // Void methods print nothing; a null result prints "name: " with nothing after it.
            if (m.ReturnType != typeof(void)) output.WriteLine(method + ": " + result);
            return;
        }
        output.WriteLine("no method " + method + " with " + args.Length + " arguments on " + target.name);
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + Engine.sceneName);
        // Objects is a copied list, so this walks active objects in creation order.
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            if (text != null) output.WriteLine(Describe(text));
            RectTransform rect = g.GetComponent<RectTransform>();
            if (rect != null) output.WriteLine("size " + g.name + ": " + rect.sizeDelta);
        }
        Image fade = GameObject.Find("Fade")?.GetComponent<Image>();
        if (fade != null) output.WriteLine("fade: " + fade.color.a.ToString("F2"));
        DragonController dragon = GameObject.Find("Dragon")?.GetComponent<DragonController>();
        if (dragon != null)
            output.WriteLine("dragon: " + dragon.transform.position + " lives " + dragon._lives + " oxygen " + dragon._oxygen + " gems " + dragon._gems + " food " + dragon._food);
        DataController data = DataController.dataController;
        if (data != null)
        {
            string[] names = { "adventure", "hub", "jingle", "end" };
            AudioSource[] music = { data.adventureMusic, data.hubMusic, data.jingle, data.endMusic };
            // The two arrays pair by index, so if only hubMusic plays this prints "music: hub".
            output.WriteLine("music: " + string.Join(" ", names.Where((n, i) => music[i].isPlaying)));
        }
        if (Engine.openedURL != null) output.WriteLine("website: " + Engine.openedURL);
    }

    /// <summary>One object: where it is, and what its components and its children's show or play.</summary>
    static void Show(GameObject target, TextWriter output)
    {
        output.WriteLine(target.name + ": " + target.transform.position);
        // GetComponentsInChildren includes the target's own components. Types that Describe does
        // not know give null and are dropped.
        foreach (string line in target.GetComponentsInChildren<Component>().Select(Describe).Where(l => l != null)) output.WriteLine(line);
    }

    /// <summary>What a player sees or hears of a stand-in component, or null.</summary>
    static string Describe(Component c)
    {
        string name = c.gameObject.name;
        switch (c)
        {
            // Cases are tried in order, so SpriteRenderer and SkinnedMeshRenderer are reported
            // here as renderers.
            case Renderer r: return "renderer " + name + ": " + (r.enabled ? "shown" : "hidden") + ", material " + (r.sharedMaterial?.name ?? "none");
            case Image image: return "image " + name + ": " + image.color;
            case Animator animator: return "animator " + name + ": speed " + animator.speed.ToString("F2") + string.Concat(Engine.Parameters(animator).Select(p => ", " + p));
            case AudioSource audio: return "audio " + name + ": " + (audio.isPlaying ? "playing" : "silent");
            // Newlines become " |", so each description stays on one output line.
            case Text text: return "text " + name + ": " + text.text?.Replace("\n", " |");
            default: return null;
        }
    }
}
