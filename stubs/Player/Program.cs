/* Part of the player stand-in: the console program. It boots the scene, prints the game's log, the URLs
   it opens and the sounds it plays, and turns typed lines into a player's touches and device events
   (Commands), advancing a few frames after each line. */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string save = args.Length >= 2 && args[0] == "--save" ? args[1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamePlayer", "save");
        Commands.Listen();
        Console.WriteLine("Saves in " + Path.GetFullPath(save) + " (--save <dir> for another). Type help for the commands.");
        GameScene.Load(save);
        Host.Run(Commands.Step);
        bool echo = Console.IsInputRedirected;
        while (true)
        {
            if (!echo) Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null) break;
            if (echo) Console.WriteLine("> " + line);
            if (!Commands.Execute(line)) break;
        }
        return 0;
    }
}

// The typed commands. Object paths: names joined by '/', from the canvas ("Canvas/...") or from any object
// under it (the front-most match wins), case-insensitive, "(Clone)" optional, "Name#2" for the third of
// same-named siblings.
public static class Commands
{
    public static TextWriter Out = Console.Out;
    public const float Step = 0.2f;

    class CommandError : Exception { public CommandError(string m) : base(m) { } }

    const string HelpText =
@"Commands (after each one the game runs 0.2 s):
  call <Component|path> <Method> [args]   a button's wired onClick: a public method of the front-most active component
                                           (refused when its object's button of that name is hidden or can't be touched)
                                           (arrays comma-separated, objects by path, an Action a name printed as [callback] <name>)
  click|down|up <path>                     touch the centre of an object (lands on the front-most raycast target)
  drag <path> <dx> <dy>                    press at its centre and drag by (dx, dy) screen pixels (y up)
  tilt <x> <y>                             Input.acceleration
  touches <n>                              n fingers rest on the screen (Input.touchCount) until touches 0
  trigger <path> <other path>              begin (or, if overlapping, end) the overlap of their 2D colliders
  key <KeyCode>                            e.g. key Escape
  pause | resume                           the app goes to the background / comes back
  wait <seconds>                           let the game run
  look [path]                              the visible objects of the canvas (or under path)
  quit
Paths: names joined by '/', from the canvas or from any object (e.g. Window_Start/MissionSelectPanel/Btn_SelectMissionBack);
case-insensitive, '(Clone)' optional, Name#1 for the second of same-named siblings.";

    // Runs one typed line; false when it asks to quit.
    public static bool Execute(string line)
    {
        var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        try
        {
            switch (a[0].ToLowerInvariant())
            {
                case "quit": case "exit": return false;
                case "help": Out.WriteLine(HelpText); return true;
                case "look": Look(a.Length > 1 ? a[1] : null); return true;
                case "wait": Host.Run(Num(a, 1)); return true;
                case "call": Call(a); break;
                case "click": case "down": case "up": case "drag": Touch(a); break;
                // The z component is always 0 here, whereas on a real device Unity's
                // Input.acceleration includes gravity and reads about -1 on z when the phone lies
                // face up, so only the x and y tilt match a device.
                case "tilt": Host.SetAcceleration(new Vector3(Num(a, 1), Num(a, 2), 0f)); break;
                // These resting fingers carry only a finger id and the Stationary phase, with
                // their positions left at zero, unlike Unity's touches, which each report where
                // the finger is on the screen.
                case "touches": Host.SetTouches(Prefabs.Arr((int)Num(a, 1), i => new Touch { fingerId = i, phase = TouchPhase.Stationary })); break;
                case "trigger": Trigger(a); break;
                case "key":
                    if (!Enum.TryParse(Arg(a, 1), true, out KeyCode key) || int.TryParse(a[1], out _))
                        throw new CommandError("unknown key '" + a[1] + "' (a KeyCode name, e.g. Escape)");
                    Host.PressKey(key);
                    break;
                case "pause": Host.SetApplicationPause(true); break;
                case "resume": Host.SetApplicationPause(false); break;
                default: throw new CommandError("unknown command '" + a[0] + "' (type help)");
            }
            Host.Run(Step);
        }
        catch (CommandError e) { Out.WriteLine(e.Message); }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Out.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
            Out.WriteLine(Indent(e.StackTrace));
        }
        return true;
    }

    // Prints the game's log, the URLs it opens and the sounds it plays.
    public static void Listen()
    {
        Application.logMessageReceived += Log;
        Host.UrlOpened += url => Out.WriteLine("[url] " + url);
        Host.SoundPlayed += (clip, loop) => Out.WriteLine("[sound] " + clip + (loop ? " (loop)" : ""));
    }

    // Application.logMessageReceived: the game's log.
    public static void Log(string message, string stackTrace, LogType type)
    {
        string tag = type == LogType.Log ? "log" : type == LogType.Warning ? "warning" : type == LogType.Exception ? "exception" : "error";
        Out.WriteLine("[" + tag + "] " + message);
        if (type == LogType.Exception || type == LogType.Error) Out.WriteLine(Indent(stackTrace));
    }

    static string Indent(string stack)
    {
        var lines = (stack ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Take(6);
        return string.Join("\n", lines.Select(l => "    " + l));
    }

    static string Arg(string[] a, int i)
    {
        if (i >= a.Length) throw new CommandError("'" + a[0] + "' needs more arguments (type help)");
        return a[i];
    }

    static float Num(string[] a, int i)
    {
        if (!float.TryParse(Arg(a, i), NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            throw new CommandError("'" + a[i] + "' is not a number");
        return f;
    }

    #region call
    static void Call(string[] a)
    {
        string who = Arg(a, 1), name = Arg(a, 2);
        var args = a.Skip(3).ToArray();
        var targets = AllActive().SelectMany(t => t.GetComponents<MonoBehaviour>()).Where(c => c != null && IsA(c.GetType(), who)).ToList();
        if (targets.Count == 0)
        {
            var go = Find(who, false);
            if (go == null) throw new CommandError("no active component or object '" + who + "'");
            targets = go.GetComponents<MonoBehaviour>().Where(c => c != null).ToList();
        }
        // The front-most target that has a method of that name.
        for (int i = targets.Count - 1; i >= 0; i--)
        {
            var methods = targets[i].GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            if (methods.Count == 0) continue;
            foreach (var m in methods)
            {
                var values = ConvertArgs(m.GetParameters(), args);
                if (values == null) continue;
                CheckButton(targets[i].transform, name);
                object result = m.Invoke(targets[i], values);
                if (m.ReturnType != typeof(void) && result != null && !(result is WindowBase)) Out.WriteLine("-> " + result);
                return;
            }
            throw new CommandError("wrong arguments; " + string.Join(" or ", methods.Select(Signature)));
        }
        throw new CommandError("no public method '" + name + "' on the active " + string.Join(", ", targets.Select(t => t.GetType().Name).Distinct()));
    }

    // The buttons under t named after the method: one must be there for a touch (shown, interactable,
    // a raycast target), as the prefabs name a button after its handler.
    static void CheckButton(Transform t, string name)
    {
        var buttons = Tree(t, true).Where(c => string.Equals(Plain(c.name), name, StringComparison.OrdinalIgnoreCase))
            .Select(c => c.GetComponent<Button>()).Where(b => b != null).ToList();
        if (buttons.Count == 0) return;
        var b = buttons.FirstOrDefault(x => x.gameObject.activeInHierarchy && x.IsInteractable() && x.GetComponent<Graphic>().raycastTarget);
        if (b != null) return;
        b = buttons[0];
        string why = !b.gameObject.activeInHierarchy ? "hidden" : !b.IsInteractable() ? "not interactable" : "not a raycast target";
        throw new CommandError("the button " + PathOf(b.gameObject) + " is " + why + ": nothing to press");
    }

    static bool IsA(Type t, string name)
    {
        for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            if (string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)) return true;
        return false;
    }

    static string Signature(MethodInfo m) =>
        m.DeclaringType.Name + "." + m.Name + "(" + string.Join(", ", m.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name)) + ")";

    // The args converted to the parameters' types (missing optional ones take their defaults), or null.
    static object[] ConvertArgs(ParameterInfo[] ps, string[] args)
    {
        if (args.Length > ps.Length || ps.Skip(args.Length).Any(p => !p.IsOptional)) return null;
        var values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            if (i >= args.Length) { values[i] = ps[i].DefaultValue; continue; }
            var t = ps[i].ParameterType;
            try
            {
                values[i] = Value(t, args[i]);
            }
            catch (Exception) { return null; }
        }
        return values;
    }

    // One typed argument as a value of type t; an array is comma-separated, a component is the object's path.
    static object Value(Type t, string s)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Action)) return (Action)(() => Out.WriteLine("[callback] " + s));
        if (t == typeof(bool)) return s == "1" || bool.Parse(s);
        if (typeof(Component).IsAssignableFrom(t)) return Find(s, true).GetComponent(t) ?? throw new CommandError(s);
        if (!t.IsArray) return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        var parts = s.Split(',');
        var a = Array.CreateInstance(t.GetElementType(), parts.Length);
        for (int k = 0; k < parts.Length; k++) a.SetValue(Value(t.GetElementType(), parts[k]), k);
        return a;
    }
    #endregion

    #region touches
    static void Touch(string[] a)
    {
        var go = Find(Arg(a, 1), true);
        var rt = go.transform as RectTransform;
        if (rt == null) throw new CommandError(a[1] + " is not a UI object");
        Vector2 p = Host.ScreenCenter(rt);
        GameObject hit;
        switch (a[0].ToLowerInvariant())
        {
            case "down": hit = Host.PointerDown(p); break;
            case "up": hit = Host.PointerUp(p); break;
            case "drag": hit = Host.Drag(p, new Vector2(Num(a, 2), Num(a, 3))); break;
            default: hit = Host.Click(p); break;
        }
        if (hit == null) Out.WriteLine("nothing touchable at " + PathOf(go) + " (" + p.x + ", " + p.y + ")");
        else if (hit != go && !hit.transform.IsChildOf(go.transform)) Out.WriteLine("blocked by " + PathOf(hit));
    }

    static void Trigger(string[] a)
    {
        var c1 = Collider(Arg(a, 1));
        var c2 = Collider(Arg(a, 2));
        bool end = Host.IsOverlapping(c1, c2);
        if (end) Host.EndOverlap(c1, c2); else Host.BeginOverlap(c1, c2);
        Out.WriteLine(end ? "overlap ended" : "overlap begun");
    }

    static Collider2D Collider(string path)
    {
        var c = Find(path, true).GetComponent<Collider2D>();
        if (c == null) throw new CommandError(path + " has no Collider2D");
        return c;
    }
    #endregion

    #region paths
    // Active objects in drawing order (back to front): the GameManager object, then the canvas tree.
    static IEnumerable<Transform> AllActive()
    {
        if (GameScene.GameManagerObject != null)
            foreach (var t in Tree(GameScene.GameManagerObject.transform)) yield return t;
        foreach (var t in Tree(GameScene.Canvas.transform)) yield return t;
    }

    // t and the objects under it, the active ones (or all, with hidden).
    static IEnumerable<Transform> Tree(Transform t, bool hidden = false)
    {
        if (!hidden && !t.gameObject.activeInHierarchy) yield break;
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (var c in Tree(t.GetChild(i), hidden)) yield return c;
    }

    static string Plain(string name) => name.EndsWith("(Clone)") ? name.Substring(0, name.Length - 7) : name;

    static List<Transform> ActiveChildren(Transform t)
    {
        var list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
        return list;
    }

    // The active children of t that a path segment ("Name" or "Name#k") names.
    static IEnumerable<Transform> Matching(Transform t, string seg)
    {
        int k = -1, hash = seg.LastIndexOf('#');
        if (hash > 0 && int.TryParse(seg.Substring(hash + 1), out k)) seg = seg.Substring(0, hash); else k = -1;
        var same = ActiveChildren(t).Where(c => string.Equals(Plain(c.name), Plain(seg), StringComparison.OrdinalIgnoreCase)).ToList();
        return k < 0 ? same : k < same.Count ? new[] { same[k] } : new Transform[0];
    }

    static Transform Walk(Transform t, string[] segs, int i)
    {
        if (i == segs.Length) return t;
        Transform found = null;
        foreach (var c in Matching(t, segs[i])) found = Walk(c, segs, i + 1) ?? found;
        return found;
    }

    // The front-most active object the path names (an error if none, when required).
    static GameObject Find(string path, bool required)
    {
        var segs = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        var canvas = GameScene.Canvas.transform;
        Transform found = null;
        if (segs.Length > 0 && string.Equals(segs[0], canvas.name, StringComparison.OrdinalIgnoreCase))
            found = Walk(canvas, segs, 1);
        else if (segs.Length > 0)
            foreach (var t in Tree(canvas)) found = Walk(t, segs, 0) ?? found;
        if (found == null && required) throw new CommandError("no active object '" + path + "' (type look)");
        return found?.gameObject;
    }

    // Display name: without "(Clone)", with "#k" when active siblings share it.
    static string Name(Transform t)
    {
        if (t.parent == null) return t.name;
        var same = ActiveChildren(t.parent).Where(c => Plain(c.name) == Plain(t.name)).ToList();
        return same.Count > 1 && same.Contains(t) ? Plain(t.name) + "#" + same.IndexOf(t) : Plain(t.name);
    }

    static string PathOf(GameObject go)
    {
        var parts = new List<string>();
        for (var t = go.transform; t != null && t != GameScene.Canvas.transform; t = t.parent) parts.Insert(0, Name(t));
        return string.Join("/", parts);
    }
    #endregion

    #region look
    static void Look(string path)
    {
        var start = path == null ? GameScene.Canvas.transform : Find(path, true).transform;
        foreach (var c in ActiveChildren(start)) Print(c, 0);
    }

    static void Print(Transform t, int depth)
    {
        var children = ActiveChildren(t);
        string info = Describe(t, out bool visible);
        if (!visible && children.Count == 0) return;
        Out.WriteLine(new string(' ', depth * 2) + Name(t) + info);
        foreach (var c in children) Print(c, depth + 1);
    }

    // What shows on t: its text, sprite, button and the game's components; visible is false for a
    // graphic that cannot be seen or touched.
    static string Describe(Transform t, out bool visible)
    {
        var sb = new StringBuilder();
        var g = t.GetComponent<Graphic>();
        bool seen = g == null || g.enabled && g.color.a > 0f;
        if (g is Text text)
        {
            seen &= !string.IsNullOrEmpty(text.text);
            if (seen) sb.Append(" \"" + Short(text.text) + "\"");
        }
        else if (g is Image img && seen && img.sprite != null) sb.Append(" <" + img.sprite.name + ">");
        else if (g is RawImage raw && seen && raw.texture != null) sb.Append(" <" + raw.texture.name + ">");
        bool touchable = g != null && g.enabled && g.raycastTarget;
        bool handler = false;
        foreach (var c in t.GetComponents<MonoBehaviour>())
        {
            if (c == null || c is Graphic) continue;
            if (c is Button b)
            {
                handler = true;
                sb.Append(" [button" + (b.interactable ? "" : ", disabled") + (touchable ? "" : ", not touchable") + "]");
            }
            else if (c.GetType().Assembly == typeof(WindowBase).Assembly)
            {
                handler |= c is IEventSystemHandler;
                sb.Append(" [" + c.GetType().Name + "]");
            }
        }
        if (g != null && !seen && touchable) sb.Append(handler ? " (invisible)" : " (invisible, blocks touches)");
        if (t.localScale.x < 0f) sb.Append(" (mirrored)");
        if (t.localEulerAngles.z != 0f) sb.Append(" (turned " + t.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture) + "° anticlockwise)");
        visible = seen || touchable;
        return sb.ToString();
    }

    static string Short(string s)
    {
        s = s.Replace("\n", "\\n");
        return s.Length > 70 ? s.Substring(0, 67) + "..." : s;
    }
    #endregion
}
