// The host's part: starts the game at a scene and plays the engine's frames from commands read one
// a line on standard input (see README.md). Options: --prefs FILE, --scene NAME.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no --scene option the game starts at the splash screen.
        string scene = "SplashScreen";
        // Options are read in pairs, so a last option with no value after it is skipped. Any pair
        // whose first word is neither option is skipped too. For example, "--prefs p.txt --scene
        // StartScreen" sets both options.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            // The prefs path is set before any scene is registered or loaded.
            if (args[i] == "--prefs") PlayerPrefs.Path = args[i + 1];
            else if (args[i] == "--scene") scene = args[i + 1];
        }
        Scenes.Register();
        Host.LoadScene(scene);
        string line;
        // The loop ends when standard input runs out or once the host reports that the game asked
        // to quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped without being echoed, so a command
            // file can hold comments.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            // Each command is echoed trimmed with a "> " prefix, so the output shows which command
            // the following lines belong to.
            Console.WriteLine("> " + line.Trim());
            // Runs of spaces give no empty words. A missing argument (IndexOutOfRangeException), a
            // bad number (FormatException) or an unknown key or touch-phase name
            // (ArgumentException) prints "? " and the message, and the loop goes on. Any other
            // exception ends the program.
            try { Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; the engine's frames advance only with wait.</summary>
    public static void Execute(string[] w)
    {
        // From Main, w always has at least one word, because blank lines never get here.
        switch (w[0])
        {
            case "wait": Host.Run(Number(w[1])); break;
            // The optional third word is passed to the clicked method as its single argument.
            case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
            // Any third word other than "down" releases the key. For example, "key Space up" and
            // "key Space x" both release it.
            case "key": Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
            case "touch": Input.AddTouch(Number(w[1]), Number(w[2]), Enum.Parse<TouchPhase>(w[3])); break;
            // The z coordinate of the mouse position is left at 0.
            case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2])); break;
            case "move": Move(w[1], Number(w[2]), Number(w[3])); break;
            case "screen": PrintScreen(); break;
            default: Console.WriteLine("? unknown command " + w[0]); break;
        }
    }

    /// <summary>
    /// This takes a snapshot of the objects active in the hierarchy, so objects inside an inactive
    /// parent are left out.
    /// </summary>
    static GameObject[] Active() => Host.SceneObjects.Where(g => g.activeInHierarchy).ToArray();

    /// <summary>Calls a public method on the active component of that type, as a bound button does.</summary>
    public static void Click(string target, string arg)
    {
        var parts = target.Split('.');
        // This takes the first component, in scene and component order, whose short type name
        // equals the text before the dot. With no dot and a match, parts[1] throws
        // IndexOutOfRangeException, which Main reports.
        var component = Active().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
        // The method is matched by name and by parameter count: none without an argument and
        // exactly one with an argument. Among overloads with the same count, the first that
        // reflection lists wins.
        var method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine($"? no active {target}");
            return;
        }
        // For example, "click PlayerManager.Select 2" passes the int 2 to an int parameter, while
        // any other parameter type gets the raw string. A non-numeric word for an int parameter
        // throws a FormatException, which Main reports.
        object[] args = arg == null ? null : new object[] { method.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(arg) : arg };
        try
        {
            // An exception thrown inside the called method arrives wrapped, and only its inner
            // exception is printed through the host.
            object result = method.Invoke(component, args);
            // Only a method that returns a value prints a line, as "= " followed by the value.
            if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
        }
        catch (System.Reflection.TargetInvocationException e) { Host.Print(e.InnerException.ToString()); }
    }

    static void Move(string name, float x, float y)
    {
        // This moves the first active object with that exact name.
        var go = Active().FirstOrDefault(g => g.name == name);
        // UI objects are placed by anchoredPosition, while others get a world position that keeps
        // their current z.
        if (go == null) Console.WriteLine("? no active " + name);
        else if (go.transform is RectTransform rect) rect.anchoredPosition = new Vector2(x, y);
        else go.transform.position = new Vector3(x, y, go.transform.position.z);
    }

    static void PrintScreen()
    {
        foreach (var go in Active())
        {
            // Each line is the object's name and world position, then its Text in quotes if it has
            // one, then its animator state in brackets when that state is not empty.
            string line = $"{go.name} {go.transform.position}";
            var text = go.GetComponent<Text>();
            if (text != null) line += $" \"{text.text}\"";
            var animator = go.GetComponent<Animator>();
            if (animator != null && animator.state.Length > 0) line += " [" + animator.state + "]";
            Console.WriteLine(line);
        }
    }
}
