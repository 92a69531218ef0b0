// The start: does the engine's part of loading scenes and feeding input, from commands typed one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The validator, the typed text and its caret persist across type commands, so each command
    /// continues from what earlier ones left.
    /// </summary>
    static readonly TMP_PhoneNumberValidator phoneValidator = new TMP_PhoneNumberValidator();
    static string phone = "";
    static int caret;

    public static void Main()
    {
        // Builders have to be registered first: LoadScene only accepts a name that already has
        // one, and logs an error otherwise.
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // LoadScene only records the request; Flush builds the menu, so it exists before the first
        // command is read.
        Engine.Flush();
        string line;
        // Reads until input ends or Application.isPlaying turns false.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            // A failing command prints its message and the next line is read; causes include a
            // missing argument, a bad number or an unknown object.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine($"error: {e.Message}"); }
        }
    }

    public static void Run(string line)
    {
        // Anything after '#' is dropped and runs of spaces collapse, so "axis Horizontal 0.5  #
        // right" gives ["axis","Horizontal","0.5"]; a blank or comment-only line leaves nothing
        // and returns.
        var a = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "load": SceneManager.LoadScene(a[1]); break;
            case "hold": Input.SetButton(a[1], true); break;
            case "release": Input.SetButton(a[1], false); break;
            case "axis": Input.SetAxis(a[1], Number(a[2])); break;
            // Enum.Parse is case-sensitive here, so the name must match a KeyCode member's
            // spelling and case.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(a[1])); break;
            case "mouse": Input.mousePosition = new Vector3(Number(a[1]), Number(a[2])); break;
            case "select": Select(Find(a[1]), Number(a[2])); break;
            case "call": Call(Find(a[1]), a[2], a.Skip(3).ToArray()); break;
            case "place":
                var t = Find(a[1]).transform;
                // Only x and y come from the command; z is kept, so the object's depth is
                // unchanged.
                t.position = new Vector3(Number(a[2]), Number(a[3]), t.position.z);
                break;
            // Only this command advances time; every other one ends with just the Flush below.
            case "frames": Engine.Frames(int.Parse(a[1])); break;
            case "show": Console.WriteLine(a.Length > 1 ? Show(Find(a[1])) : State()); break;
            case "type": Type(a[1]); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine($"unknown command: {a[0]}"); break;
        }
        // Flushing after each command makes a requested load or a due destroy take effect at once,
        // without running a frame.
        Engine.Flush();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Only objects in Engine.objects are searched, and prefabs have been taken out of it; the
    /// first object with the name wins.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException($"no object {name} in the scene");

    static void Select(GameObject g, float value)
    {
        // A Slider is checked first, then a UI Dropdown, then a TMP_Dropdown; the slider takes the
        // value as is, while dropdowns truncate it, so 2.7 selects index 2.
        if (g.GetComponent<Slider>() is Slider slider) slider.value = value;
        else if (g.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = (int)value;
        else g.GetComponent<TMP_Dropdown>().value = (int)value;
    }

    // What a UI button wired in the editor does: calls the method on the first component that has it.
    static void Call(GameObject g, string method, string[] args)
    {
        foreach (var c in g.GetComponents<Component>())
        {
            // Matches by name and parameter count only, over any access; with two such overloads,
            // the first one that reflection lists is used.
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // Each argument string is converted to its parameter's type, e.g. "3" to the int 3 or
            // "0.5" to a float.
            var values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result;
            try { result = m.Invoke(c, values); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            // An IEnumerable other than a string becomes its enumerator, so an iterator method of
            // either kind is started as a coroutine; the cast requires the component to be a
            // MonoBehaviour.
            if (result is IEnumerable iterable && !(result is string)) result = iterable.GetEnumerator();
            if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
            return;
        }
        throw new ArgumentException($"no method {method} with {args.Length} arguments on {g.name}");
    }

    static string Show(GameObject g)
    {
        var t = g.transform;
        var line = $"{g.name} {(g.activeInHierarchy ? "active" : "inactive")} position {t.position} rotation {t.eulerAngles.z:0.#} scale {t.localScale.x}";
        // Skip(1) drops the first component, in Unity the Transform, whose values the line already
        // holds. Components from other assemblies print their ToString. Game scripts list their
        // public instance fields declared in their own assembly, so fields inherited from engine
        // types are left out.
        foreach (var c in g.GetComponents<Component>().Skip(1))
            line += " | " + (c.GetType().Assembly.GetName().Name != "Assembly-CSharp" ? c.ToString() :
                c + " " + string.Join(" ", c.GetType().GetFields().Where(f => !f.IsStatic && f.DeclaringType.Assembly == c.GetType().Assembly).Select(f => $"{f.Name}={Value(f.GetValue(c))}")));
        return line;
    }

    /// <summary>
    /// Component references print as their object's name and arrays recurse, so a float array {0.5,
    /// 1} reads [0.5,1]; floats keep at most two decimals, so 0.333 gives 0.33.
    /// </summary>
    static string Value(object v) => v switch
    {
        null => "null",
        Component c => c.gameObject.name,
        Array a => "[" + string.Join(",", a.Cast<object>().Select(Value)) + "]",
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        LayerMask m => m.value.ToString(),
        _ => v.ToString(),
    };

    static string State() =>
        $"scene {SceneManager.GetActiveScene().name} time {Time.time:0.##} timeScale {Time.timeScale} resolution {Screen.currentResolution} " +
        $"fullScreen {Screen.fullScreen} quality {QualitySettings.GetQualityLevel()} paused {PauseMenu.gameIsPaused} pauseDisabled {PauseMenu.pauseDisabled}";

    // Each character goes through the phone number field's validator, as the input field hands it on.
    static void Type(string chars)
    {
        // The validator edits phone and caret through ref; a zero char result means the character
        // was refused, and that is reported.
        foreach (char ch in chars)
            if (phoneValidator.Validate(ref phone, ref caret, ch) == 0) Console.WriteLine($"refused '{ch}'");
        Console.WriteLine($"\"{phone}\" caret {caret}");
    }
}
