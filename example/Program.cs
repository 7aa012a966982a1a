// The start: does the engine's host part. Registers the game's scenes, loads one, then reads the
// host's events from standard input, one a line, until the end of input or until the game quits.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

/// <summary>
/// Feeds the engine commands: each input line is split on spaces, the first word picks a case in
/// Command, and an exception from any command is printed as "! line: message" without ending the
/// loop.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Makes printed numbers, such as the F2 positions, use a dot on any locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Player.LoadScene(args.Length > 0 ? args[0] : "start");
        string line;
        // Running is tested first, so once Application.Quit clears it no further line is read.
        while (Player.Running && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try { Command(w); }
            catch (Exception e) { Console.WriteLine("! " + line + ": " + e.Message); }
        }
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // Time advances in fixed 0.02 s frames, the count rounded half to even: "wait 1"
                // runs 50 frames, while "wait 0.01" gives 0.5 and runs none.
                for (int i = 0; i < Math.Round(F(w[1]) / 0.02f); i++) Player.Frame(0.02f);
                break;
            case "track":
            case "lose":
                Object(w[1]).GetComponent<TrackableBehaviour>().SetStatus(w[0] == "track" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                break;
            case "touch":
                // With two numbers the touch lands at those screen coordinates; with a name, at
                // the object's world position projected by Camera.main, with z dropped by the
                // conversion to Vector2.
                Input.SetTouch(w.Length > 2 ? new Vector2(F(w[1]), F(w[2])) : (Vector2)Camera.main.WorldToScreenPoint(Object(w[1]).transform.position));
                break;
            case "key":
                Input.SetKeyDown(w[1]);
                break;
            case "gps":
                if (w[1] == "off") Input.location.SetDisabledByUser();
                else if (w[1] == "fail") Input.location.SetFailed();
                else Input.location.SetFix(F(w[1]), F(w[2]), F(w[3]));
                break;
            case "turn":
                // Enum.Parse is case-sensitive here, so a name such as "LandscapeLeft" must be
                // spelled as in the enum.
                Input.SetDeviceOrientation((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), w[1]));
                break;
            case "shake":
                Input.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3])));
                break;
            case "send":
                Object(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "show":
                Show(Object(w[1]));
                break;
            case "screen":
                // Newlines are escaped so that each GUIText stays on one output line.
                foreach (GUIElement e in GUI.Drawn) Console.WriteLine(e);
                foreach (GUIText t in Player.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GUIText>()).Where(t => t != null))
                    Console.WriteLine(t.name + ": " + t.text.Replace("\n", "\\n"));
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    /// <summary>An object by name or by the end of its path ("A/B"), active or not.</summary>
    static GameObject Object(string path)
    {
        string[] names = path.Split('/');
        return Player.Objects.First(o =>
        {
            Transform t = o.transform;
            // Names are matched from the last part up the parent chain: "Card/frame" matches an
            // object named frame whose parent is named Card, whatever lies above Card; if nothing
            // matches, First throws.
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        });
    }

    static void Show(GameObject o)
    {
        Console.WriteLine(o.name + (o.activeInHierarchy ? " active" : " inactive") + " position " + o.transform.position);
        // GetComponentsInChildren(true) also returns inactive descendants and the object itself;
        // the parent test keeps only the direct children.
        Console.WriteLine("  children = " + Format(o.transform.GetComponentsInChildren<Transform>(true).Where(t => t.parent == o.transform)));
        foreach (Component c in o.transform.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == o && !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name);
            // Walks up to, but not into, Component, Behaviour or MonoBehaviour; DeclaredOnly
            // prints each field once, and a backing field such as "<speed>k__BackingField" prints
            // as "speed".
            for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral) Console.WriteLine("    " + f.Name.Replace("<", "").Replace(">k__BackingField", "") + " = " + Format(f.GetValue(c)));
        }
    }

    static string Format(object v)
    {
        if (v is UnityEngine.Object) return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "null";
        if (v == null) return "null";
        if (v is AnimationState) { AnimationState s = (AnimationState)v; return s.name + (s.enabled ? " playing" : " stopped") + " at " + s.time.ToString("F2"); }
        if (v is Particle) { Particle p = (Particle)v; return "energy " + p.energy.ToString("F2") + " size " + p.size; }
        // Strings are excluded because they are also IEnumerable; other collections print as "[a,
        // b]", with each element passed through Format.
        if (v is IEnumerable && !(v is string)) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
        return v.ToString();
    }
}
