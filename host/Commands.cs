// The typed commands that stand for a player's taps and the physics: each line is echoed, then done.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Numbers typed in commands are parsed with the invariant culture, so 0.5 means one half
    /// whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Register()
    {
        Engine.RegisterScene(0, "Menu", MenuScene.Build);
        Engine.RegisterScene(1, "Gameplay", GameplayScene.Build);
        Engine.RegisterScene(2, "Sample", SampleScene.Build);
    }

    /// <summary>
    /// The scenes are registered before the load so that Engine knows the name it is given; one
    /// Engine.Frame follows the load.
    /// </summary>
    public static void Start(string scene)
    {
        Register();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0) return;
        Console.WriteLine("> " + line);
        // Splits the line into words, a quoted run counting as one word without its quotes: press
        // "Main Camera" gives press and Main Camera.
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // A missing argument or an unparsable number prints the usage line; other exceptions are
        // not caught here.
        try { Do(words); }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("usage: see README"); }
    }

    static void Do(string[] w)
    {
        GameObject a;
        switch (w[0])
        {
            case "wait": Engine.Run(float.Parse(w[1], Inv)); break;
            case "press":
                // The checks run in order and only the first failure is reported; onClick is
                // invoked only for a button that is present, active, enabled and interactable.
                if ((a = Find(w[1])) == null) break;
                var button = a.GetComponent<Button>();
                if (button == null) Console.WriteLine(w[1] + " is not a button");
                else if (!a.activeInHierarchy) Console.WriteLine(w[1] + " is not active");
                else if (!button.enabled || !button.interactable) Console.WriteLine(w[1] + " is not interactable");
                else button.onClick.Invoke();
                break;
            case "click":
                float x = float.Parse(w[1], Inv), y = float.Parse(w[2], Inv);
                // Typed coordinates count y from the top, while mousePosition counts from the
                // bottom: if Screen.height is 600, click 10 80 sets the mouse to (10, 520) and
                // GUI.click to (10, 80).
                Input.mousePosition = new Vector3(x, Screen.height - y, 0);
                GUI.click = new Vector2(x, y);
                Engine.Frame();
                break;
            case "mouse": if ((a = Find(w[1])) != null) Engine.Deliver(a, "OnMouseDown", null); break;
            case "key": Input.down.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Frame(); break;
            // The axes are only stored; no frame runs, and they keep their values until the next
            // move.
            case "move": Input.horizontal = float.Parse(w[1], Inv); Input.vertical = float.Parse(w[2], Inv); break;
            case "collide": Contact(w, "OnCollisionEnter", true); break;
            case "trigger": Contact(w, "OnTriggerEnter", false); break;
            case "leave": Contact(w, "OnTriggerExit", false); break;
            case "send":
                if ((a = Find(w[1])) == null) break;
                // The argument is tried as an int, then as a float, and is otherwise passed as a
                // string: 3 sends int 3, 2.5 sends a float and go sends the string.
                if (w.Length < 4) a.SendMessage(w[2]);
                else a.SendMessage(w[2], int.TryParse(w[3], NumberStyles.Integer, Inv, out int i) ? i
                    : float.TryParse(w[3], NumberStyles.Float, Inv, out float f) ? (object)f : w[3]);
                break;
            // Only the word on enables ads; any other word disables them.
            case "ads": Advertisement.hasAds = w[1] == "on"; break;
            case "show": if ((a = Find(w[1])) != null) Show(a); break;
            case "prefs":
                foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key)) Console.WriteLine(p.Key + " = " + p.Value);
                break;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
    }

    // NAME, or NAME#N for the Nth object of that name; inactive objects are found too.
    public static GameObject Find(string name)
    {
        // n is one-based: Guard#2 returns the second object named Guard, and plain Guard returns
        // the first.
        int n = 1;
        var m = Regex.Match(name, "^(.*)#(\\d+)$");
        if (m.Success) { name = m.Groups[1].Value; n = int.Parse(m.Groups[2].Value); }
        var all = Engine.FindAll(name);
        if (all.Count >= n) return all[n - 1];
        Console.WriteLine("no object " + name + (m.Success ? " #" + n : ""));
        return null;
    }

    static Collider EnabledCollider(GameObject go, string name)
    {
        // The first enabled collider is chosen; an object inactive in its hierarchy yields null
        // even when it has one.
        var c = go.GetComponents<Collider>().FirstOrDefault(k => k.enabled);
        if (!go.activeInHierarchy || c == null) Console.WriteLine(name + " has no active, enabled collider");
        return go.activeInHierarchy ? c : null;
    }

    static void Contact(string[] w, string message, bool collision)
    {
        // Both sides get the message, each with the other's collider (wrapped in a Collision for
        // collide); if either lookup fails, neither side is told.
        GameObject a = Find(w[1]), b = Find(w[2]);
        if (a == null || b == null) return;
        Collider ca = EnabledCollider(a, w[1]), cb = EnabledCollider(b, w[2]);
        if (ca == null || cb == null) return;
        Engine.Deliver(a, message, collision ? new Collision(cb) : (object)cb);
        Engine.Deliver(b, message, collision ? new Collision(ca) : (object)ca);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (parent inactive)" : "inactive")
            + ", tag " + go.tag + ", " + go.transform.Describe());
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            string state = c.Describe();
            // A component that returns no description of its own falls back to its public instance
            // fields of primitive, enum, string or Unity object type; arrays and lists are left
            // out.
            if (state == null)
                state = string.Join(", ", c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    .Select(f => f.Name + "=" + Value(f.GetValue(c))));
            if (c is MonoBehaviour mb && !mb.enabled) state = "disabled, " + state;
            Console.WriteLine("  " + c.GetType().Name + ": " + state);
        }
        // The labels are printed only when Engine.FindMethod finds an OnGUI on one of the object's
        // MonoBehaviours.
        if (go.GetComponents<MonoBehaviour>().Any(mb => Engine.FindMethod(mb.GetType(), "OnGUI", 0) != null))
            Console.WriteLine("  GUI labels: " + string.Join(" | ", GUI.labels));
    }

    static string Value(object v)
    {
        // A missing or destroyed Unity object converts to false and prints as none.
        if (v is UnityEngine.Object o) return o ? o.name : "none";
        return Convert.ToString(v, Inv);
    }
}
