using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh run of the app: a new engine, the game's statics as at start, its own
/// PlayerPrefs file, and the scenes the example program builds.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

    // The game's statics as they stand before any of its code has run.
    static readonly (FieldInfo field, object value)[] Statics = typeof(GameManager).Assembly.GetTypes()
        .Where(t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Host.Reset();
        foreach (var (field, value) in Statics) field.SetValue(null, value);
        PlayerPrefs.Path = prefs;
        Scenes.Register();
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>Types commands into the example program, one a line.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Execute(c.Split(' '));
    }

    /// <summary>Opens the start screen as launch number <paramref name="launch"/>.</summary>
    protected static void Launch(int launch)
    {
        PlayerPrefs.SetInt("Key_Game_Launches", launch - 1);
        Host.LoadScene("StartScreen");
        Host.Run(0.1f);
    }

    /// <summary>A later launch: Play, then the run screen with its controls.</summary>
    protected static Player StartRun(bool swipe = false, int gems = 0)
    {
        PlayerPrefs.SetInt("Key_SwipeMode", swipe ? 1 : 0);
        PlayerPrefs.SetInt("Key_Total_Jems", gems);
        Launch(3);
        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 2");
        return Player.Instance;
    }

    protected static void NoErrors() => Assert.True(Host.Errors == 0, string.Join("\n", Host.Printed));
    /// <summary>Sets the player down at x (and y), then runs three frames.</summary>
    protected static void Put(float x, float y = 0)
    {
        Player.Instance.transform.position = new Vector3(x, y);
        Host.Run(0.05f);
    }

    /// <summary>The level's segments left to right, or only the shown ones.</summary>
    protected static GameObject[] Segments(bool shownOnly = false) => Host.SceneObjects
        .Where(g => g.name.StartsWith("Segment") && (g.activeSelf || !shownOnly))
        .OrderBy(g => g.transform.position.x).ToArray();

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => Host.SceneObjects.First(g => g.name == name && g.activeInHierarchy);
    protected static bool Shown(string name) => Host.SceneObjects.Any(g => g.name == name && g.activeInHierarchy);
    protected static string TextOf(string name) => Named(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static bool Printed(string line) => Host.Printed.Any(p => p.Contains(line));
}
