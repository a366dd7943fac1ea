/*
 * Drives the game from text commands. Start resets the engine, registers the scenes and steps
 * scene 0 until it loads another. Run then hands each input line to Execute and saves PlayerPrefs
 * when the input ends. Execute either sets the engine's shared input state (pointer, pressTarget,
 * held, axes, keys) or calls into named scene objects, then steps a fixed number of frames so the
 * game reacts before the next line. Play swaps Engine.Out for a StringWriter to capture a whole
 * run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the player's commands, one a line (`#` starts a comment), and runs the frames each needs.
/// </summary>
public static class Player
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Starts in scene 0 and runs it until it moves on (at most six seconds).</summary>
    public static void Start()
    {
        // Sets the invariant culture as the default for this thread and for new threads, so game
        // code that formats numbers without a culture prints the same on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = Inv;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(0);
        // 360 steps are six seconds at the 60 frames a second that wait assumes; the loop ends
        // early once scene 0 moves on.
        for (int i = 0; i < 360 && Engine.sceneIndex == 0; i++) Engine.Step();
    }

    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) Execute(line);
        PlayerPrefs.Save();   // the input has ended and the program quits: Unity's player writes PlayerPrefs as it quits
    }

    /// <summary>Starts the game, runs a script and returns what was printed, as the program would.</summary>
    public static string Play(string script)
    {
        // The finally restores Engine.Out even when an exception escapes Execute.
        var previous = Engine.Out;
        var output = new StringWriter();
        Engine.Out = output;
        try
        {
            Start();
            Run(new StringReader(script));
        }
        finally { Engine.Out = previous; }
        return output.ToString();
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    public static void Execute(string line)
    {
        // A line holding only a comment or blanks splits to no words and is skipped.
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "load":
                    int index = Engine.SceneIndex(w[1]);
                    if (index < 0) throw new ArgumentException("no scene " + w[1]);
                    Application.LoadLevel(index);
                    Frames(2);
                    break;
                case "wait":
                    // Seconds become frames at 60 a second: wait 0.5 runs 30 frames, and wait 1.26
                    // runs 75.6 rounded to 76.
                    Frames((int)Math.Round(float.Parse(w[1], Inv) * 60));
                    break;
                case "click":
                    PointAt(Named(w[1]));
                    // click holds for one frame and releases for one; press stays held until a
                    // later release.
                    Engine.held = true; Frames(1);
                    Engine.held = false; Frames(1);
                    break;
                case "press":
                    PointAt(Named(w[1]));
                    Engine.held = true; Frames(1);
                    break;
                case "release":
                    Engine.held = false; Frames(1);
                    break;
                case "pointer":
                    // Two numbers set a screen position with no target object; a name aims at that
                    // object instead.
                    if (w.Length > 2) { Engine.pressTarget = null; Engine.pointer = new Vector3(float.Parse(w[1], Inv), float.Parse(w[2], Inv), 0); }
                    else PointAt(Named(w[1]));
                    Frames(2);
                    break;
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                    Frames(1);
                    break;
                case "axis":
                    // The axis name is every word between the command and the value, so axis Mouse
                    // X 0.5 sets "Mouse X" to 0.5.
                    Engine.axes[string.Join(" ", w.Skip(1).Take(w.Length - 2))] = float.Parse(w[w.Length - 1], Inv);
                    Frames(1);
                    break;
                case "call":
                    Call(Named(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                    Frames(1);
                    break;
                case "send":
                    Named(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                    Frames(1);
                    break;
                case "set":
                    Set(Named(w[1]), w[2]);
                    Frames(1);
                    break;
                case "show":
                    if (w.Length > 1) Show(Named(w[1]));
                    else foreach (var t in Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled))
                        Engine.Print($"{t.name}: {t.text.Replace("\n", "\\n")}");
                    break;
                case "prefs":
                    foreach (var p in PlayerPrefs.Lines) Engine.Print(p.Replace('\t', ' '));
                    break;
                default:
                    throw new ArgumentException("unknown command " + w[0]);
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            // Reached for any error but a TargetInvocationException, which leaves Execute; a
            // missing argument or a bad number is printed here with the comment-stripped, trimmed
            // line.
            Engine.Print($"[player] {line.Trim()}: {e.Message}");
        }
    }

    /// <summary>An object of the loaded scene by name, active or not; a later one of the same name wins.</summary>
    static GameObject Named(string name) =>
        Engine.AllObjects().LastOrDefault(g => g.name == name && g.activeInHierarchy)
        ?? Engine.AllObjects().LastOrDefault(g => g.name == name)
        ?? throw new ArgumentException("no object " + name);

    static void PointAt(GameObject go)
    {
        Engine.pressTarget = go;
        Engine.pointer = Camera.main.WorldToScreenPoint(go.transform.position);
    }

    static void Call(GameObject go, string method, string arg)
    {
        // Components are searched before the GameObject itself; the first public instance method
        // of that name is invoked if it takes no parameter when there is no argument, or one
        // parameter when there is.
        foreach (var c in go.GetComponents<Component>().Cast<object>().Append(go))
        {
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            // The text is converted in the invariant culture, so "3" becomes 3 for an int
            // parameter.
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, Inv) };
            Engine.Invoke(c, m, args);
            return;
        }
        throw new ArgumentException($"{go.name} has no public {method}");
    }

    static void Set(GameObject go, string value)
    {
        // A Toggle wins over a Slider; only on, true or 1 turn it on, and any other word turns it
        // off.
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = value == "on" || value == "true" || value == "1";
            // The handler is called by hand with the new state; the range scene's handlers ignore
            // that value and call a LevelManager method.
            toggle.onValueChanged?.Invoke(toggle.isOn);
            return;
        }
        var slider = go.GetComponent<Slider>() ?? throw new ArgumentException($"{go.name} is no Toggle or Slider");
        slider.value = float.Parse(value, Inv);
        slider.onValueChanged?.Invoke(slider.value);
    }

    static void Show(GameObject go)
    {
        string s = $"{go.name}: active={go.activeInHierarchy}";
        var text = go.GetComponent<Text>(); if (text != null) s += $" text=\"{text.text.Replace("\n", "\\n")}\"";
        var sel = go.GetComponent<Selectable>(); if (sel != null) s += $" interactable={sel.interactable}";
        var toggle = go.GetComponent<Toggle>(); if (toggle != null) s += $" isOn={toggle.isOn}";
        var slider = go.GetComponent<Slider>(); if (slider != null) s += $" value={slider.value.ToString(Inv)}";
        var sprite = go.GetComponent<SpriteRenderer>(); if (sprite != null) s += $" visible={sprite.enabled}";
        Engine.Print(s + $" position={go.transform.position}");
    }
}
