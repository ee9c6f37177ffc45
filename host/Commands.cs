// Host: runs the typed commands (a button's click, typing, keys, frames, scene changes) and reports what the UI shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host;

public class Commands
{
    /// <summary>
    /// The last text each Text was seen showing, or null while it was inactive, so a Text that is
    /// hidden and then shown again with the same text prints again. Observe drops keys whose
    /// objects were destroyed.
    /// </summary>
    readonly Dictionary<Text, string> m_Seen = new Dictionary<Text, string>();
    /// <summary>
    /// Toasts already printed. HashSet.Add returns false for one already held, which filters
    /// repeats; destroyed toasts are removed after each check.
    /// </summary>
    readonly HashSet<Message> m_Toasts = new HashSet<Message>();
    readonly List<string> m_Out = new List<string>();

    public bool Quit { get; private set; }
    // The players joined with "join": second client connections of this process, as players on other machines.
    public readonly List<LocalTestClient> Others = new List<LocalTestClient>();

    // Runs one command line; returns what it printed: errors, "= result", "[Toast] ..." and "[Text] Path: text" lines.
    public string Run(string line)
    {
        m_Out.Clear();
        // Splitting on single spaces means an argument cannot hold a space; only "text" joins the
        // rest of the line back into one value.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        // Engine log lines written while the command runs go into this buffer so they can be
        // folded into the output; the finally block restores the real stream even when Do throws.
        Console.SetError(log);
        Scene scene = SceneManager.GetActiveScene();
        try
        {
            // The active scene was remembered before this call so that a scene load made by the
            // command can be detected afterwards.
            Do(w, line.Trim());
            // A new scene shows after its first frame (its Start methods).
            if (SceneManager.GetActiveScene() != scene)
            {
                Step(1);
            }
        }
        catch (Exception e)
        {
            // A method run through reflection wraps its exception in a TargetInvocationException,
            // so the inner exception is reported instead.
            e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            // ArgumentException and FormatException carry messages meant for the user and print
            // bare. An IndexOutOfRangeException comes from reading w[1] and later arguments that
            // were not given.
            Print("error: " + (e is ArgumentException || e is FormatException ? e.Message : e is IndexOutOfRangeException ? "missing argument in '" + line + "'" : Describe(e)));
        }
        finally
        {
            Console.SetError(stderr);
        }
        stderr.Write(log);
        // Each unindented log line becomes one output line; if the next line is an indented "at X"
        // frame, its first token is appended. For example, "NullReferenceException: x" followed by
        // "  at Ship.Fire ()" gives "NullReferenceException: x at Ship.Fire". These lines go
        // before everything the command printed.
        m_Out.InsertRange(0, Regex.Matches(log.ToString(), @"^(\S.*?)\r?$(\n\s+at (\S+))?", RegexOptions.Multiline).Select(m => m.Groups[1].Value + (m.Groups[3].Success ? " at " + m.Groups[3].Value : "")));
        // This runs after an error too, so a command that fails halfway still reports what it
        // changed on screen.
        Observe();
        return string.Join("\n", m_Out);
    }

    void Do(string[] w, string line)
    {
        // An empty word list becomes "", which falls through to the unknown-command error.
        switch (w.Length > 0 ? w[0] : "")
        {
            case "scene":
                SceneManager.LoadScene(Scenes.Names.Contains(w[1]) ? w[1] : throw new ArgumentException("unknown scene " + w[1] + " (" + string.Join(", ", Scenes.Names) + ")"));
                break;
            case "click":
                Click(w[1], w.Skip(2).ToArray());
                break;
            case "text":
                SetText(w[1], string.Join(" ", w.Skip(2)));
                break;
            case "key":
                // The key name is matched ignoring case. The key is held for N frames (1 by
                // default) and released only after them.
                KeyCode key = Enum.Parse<KeyCode>(w[1], true);
                Input.SetKey(key, true);
                Step(w.Length > 2 ? int.Parse(w[2]) : 1);
                Input.SetKey(key, false);
                break;
            case "mouse":
                // Two numbers are screen coordinates, parsed with the invariant culture. A single
                // argument names an object whose world position is projected through the main
                // camera.
                Input.mousePosition = w.Length > 2
                    ? new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture))
                    : Camera.main.WorldToScreenPoint(((GameObject)Convert(w[1], typeof(GameObject))).transform.position);
                // The button is held for one frame and released for one more, so both the press
                // and the release are seen.
                Input.SetMouseButton(0, true);
                Step(1);
                Input.SetMouseButton(0, false);
                Step(1);
                break;
            case "frames":
                Step(w.Length > 1 ? int.Parse(w[1]) : 1);
                break;
            case "join":
                // The default name counts existing joined players: the first join is "Player2",
                // the next "Player3".
                Join(w.Length > 1 ? w[1] : "Player" + (Others.Count + 2));
                break;
            case "quit":
                // Quit is set before the click, so it stays set even if the click throws.
                Quit = true;
                // Outside the menu there is no quit button: the window just closes.
                if (Object.FindObjectOfType<global::Main>())
                {
                    Click("Main.OnQuitClicked", new string[0]);
                }
                else
                {
                    Application.Quit();
                }
                break;
            default:
                throw new ArgumentException("unknown command '" + line + "' (scene NAME, click TYPE[#N].METHOD [ARG...], text TYPE[#N].FIELD VALUE, key NAME [N], mouse X Y|OBJECT, frames N, join [NAME], quit)");
        }
    }

    // Runs n frames and takes what the UI then shows as seen, printing nothing.
    public void Frames(int n)
    {
        // Observe followed by Clear marks what is on screen now as seen, so the next Run prints
        // only later changes.
        Step(n);
        Observe();
        m_Out.Clear();
    }

    void Step(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame();
            // Toasts are checked after every frame because one can appear and be destroyed within
            // a multi-frame step.
            Toasts();
        }
    }

    // Connects a second player to the room open in this process: it sends the current ship, its name, and readies up.
    void Join(string name)
    {
        Ship ship = NetworkServer.active ? Player.Instance.GetCurrentShip() : throw new ArgumentException("no room is open here (RobbyPanel.OnCreateRoomClicked opens one)");
        // Without a current ship, an empty ship message is sent.
        ShipNetworkMessage message = ship ? ship.SaveToNetworkMessage() : new ShipNetworkMessage(null, "");
        LocalTestClient other = new LocalTestClient(NetworkManager.singleton.networkAddress, c => c.Send(message));
        // In the room its player is a PlayerNetwork; in the fight, its ship.
        other.onLocalPlayer = id => other.Run(() =>
        {
            // The null checks matter because in the fight the local player object has no
            // PlayerNetwork, and then nothing is sent.
            PlayerNetwork player = id.GetComponent<PlayerNetwork>();
            player?.CmdSetPlayer(name, message);
            player?.CmdChangeReadyState(true);
        });
        // Back in the room after a fight, it readies again.
        other.onScene = s => other.Run(() =>
        {
            if (s == ((NetworkRoomManager)NetworkManager.singleton).RoomScene)
            {
                other.localPlayer?.GetComponent<PlayerNetwork>()?.CmdChangeReadyState(true);
            }
        });
        Others.Add(other);
    }

    void Click(string spec, string[] args)
    {
        Component c = Target(spec, out string name);
        // A method of the component, else of its GameObject (SetActive: a button that shows a panel).
        Func<Type, IEnumerable<MethodInfo>> fits = t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Concat(Privates(t.BaseType))
            .Where(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
        MethodInfo m = fits(c.GetType()).FirstOrDefault();
        // The target is chosen before m is replaced. When the component has no fit, GameObject
        // methods run on its object, as in "click Shop.SetActive true".
        object target = m != null ? c : c.gameObject;
        m = m ?? fits(typeof(GameObject)).FirstOrDefault() ?? throw new ArgumentException(c.GetType().Name + " has no method " + name + " taking " + args.Length + " argument(s)");
        // Each given argument is converted to its parameter's type; parameters left out take their
        // default values.
        object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object r;
        try
        {
            r = m.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            // Rethrown as an ArgumentException so Run prints the message bare, followed by the
            // object's path.
            throw new ArgumentException(Describe(e.InnerException) + " (on " + Path(c.transform) + ")");
        }
        if (m.ReturnType != typeof(void))
        {
            Print("= " + (r ?? "null"));
        }
    }

    void SetText(string spec, string value)
    {
        Component c = Target(spec, out string name);
        FieldInfo f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new ArgumentException(c.GetType().Name + " has no field " + name);
        // The field's current object decides how to set it. Controls are set through their own
        // properties, and an InputField also gets onEndEdit invoked so that edit listeners run.
        switch (f.GetValue(c))
        {
            case InputField input:
                input.text = value;
                input.onEndEdit.Invoke(value);
                break;
            case Toggle toggle:
                toggle.isOn = bool.Parse(value);
                break;
            case Slider slider:
                slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case Text text:
                text.text = value;
                break;
            default:
                f.SetValue(c, Convert(value, f.FieldType));
                break;
        }
    }

    // The private methods of the base classes, which GetMethods leaves out.
    static IEnumerable<MethodInfo> Privates(Type t) => t == null ? new MethodInfo[0] : t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Concat(Privates(t.BaseType));

    // The component of "TYPE" or "TYPE#N" (the N-th, from 0; active ones first) in the scene.
    static Component Target(string spec, out string member)
    {
        // Groups.Values includes the whole match as group 0, which is empty when the spec doesn't
        // match. For example, "Shop#1.OnBuy" gives ["Shop#1.OnBuy", "Shop", "1", "OnBuy"].
        string[] tn = Regex.Match(spec, @"^(\w+)(?:#(\d+))?\.(\w+)$").Groups.Values.Select(g => g.Value).ToArray();
        Type type = tn[0] != "" ? Scenes.Find(tn[1]) : throw new ArgumentException("expected TYPE.MEMBER or TYPE#N.MEMBER, got " + spec);
        member = tn[3];
        // OrderBy is stable, so active components come first and inactive ones after, each group
        // keeping its scene order.
        Component[] all = type != null ? Everything().SelectMany(g => g.GetComponents(type)).OrderBy(c => !c.gameObject.activeInHierarchy).ToArray()
            : throw new ArgumentException("unknown component type " + tn[1]);
        int n = tn[2] == "" ? 0 : int.Parse(tn[2]);
        return n < all.Length ? all[n] : throw new ArgumentException("no " + tn[1] + "#" + n + " in the scene (" + all.Length + " found)");
    }

    // Every object of the scene, inactive ones included, then the kept (DontDestroyOnLoad) active ones.
    public static List<GameObject> Everything()
    {
        // Distinct removes scene objects that FindObjectsOfType finds a second time.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject)
            .Concat(Object.FindObjectsOfType<GameObject>()).Distinct().ToList();
    }

    /// <summary>
    /// The path runs from the root, for example "Canvas/Shop/Title".
    /// </summary>
    public static string Path(Transform t) => t.parent ? Path(t.parent) + "/" + t.name : t.name;

    static object Convert(string s, Type t)
    {
        // The word "null" passes null whatever the type.
        if (s == "null")
        {
            return null;
        }
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            // An object is matched by its name or its full path, active objects first; for a
            // component type, that object's component is returned.
            GameObject g = Everything().OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == s || Path(o.transform) == s) ?? throw new ArgumentException("no object named " + s);
            object v = t == typeof(GameObject) ? g : (object)g.GetComponent(t);
            return v ?? throw new ArgumentException(s + " has no " + t.Name);
        }
        // Enum names are matched ignoring case. Other values use the invariant culture, so "0.5"
        // parses the same on every machine.
        return t.IsEnum ? Enum.Parse(t, s, true) : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    void Toasts()
    {
        // Add is used as the filter, so only toasts not yet held are printed, and they are
        // recorded at the same time.
        foreach (Message m in Object.FindObjectsOfType<Message>().Where(m_Toasts.Add))
        {
            Print("[Toast] " + m.GetComponent<Text>().text);
        }
        // Destroyed Unity objects compare as false, so this drops toasts that are gone.
        m_Toasts.RemoveWhere(m => !m);
    }

    // Prints each Text that shows something new: changed, or shown again.
    void Observe()
    {
        Toasts();
        foreach (Text t in Everything().SelectMany(g => g.GetComponents<Text>()))
        {
            // Texts on toasts are skipped because Toasts has already printed them.
            if (t.GetComponent<Message>())
            {
                continue;
            }
            string now = t.isActiveAndEnabled ? t.text ?? "" : null;
            m_Seen.TryGetValue(t, out string was);
            m_Seen[t] = now;
            // A Text prints when it shows something non-empty that differs from last time; an
            // empty text prints nothing.
            if (!string.IsNullOrEmpty(now) && now != was)
            {
                Print("[Text] " + Path(t.transform) + ": " + now);
            }
        }
        // The keys are copied with ToList first, because removing entries while enumerating the
        // dictionary would throw.
        m_Seen.Keys.Where(k => !k).ToList().ForEach(k => m_Seen.Remove(k));
    }

    /// <summary>
    /// TargetSite can be null, and then the method name after "in" is left blank.
    /// </summary>
    static string Describe(Exception e) => e.GetType().Name + ": " + e.Message + " in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name;

    void Print(string s) => m_Out.Add(s);
}
