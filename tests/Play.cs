/*
 * Gives each test a fresh game run. Construction creates a temporary save folder and starts the
 * host in it, Restart quits and starts again on the same folder, and Dispose deletes the folder.
 * The helpers find scene objects by name, inactive ones included.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host's scenes in a temporary save folder, as a new process.</summary>
public abstract class Play : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory("boxsim").FullName;

    protected Play() => Start();

    protected void Start(bool noAds = false)
    {
        // The static save is replaced before each start, so only the folder's files carry over a
        // Restart.
        DateSystem.save = new information();
        Host.screen.Clear();
        Host.Start(folder, noAds);
    }

    protected void Restart()
    {
        Host.Quit();
        Start();
    }

    protected string SaveFile => Path.Combine(folder, "Save.json");
    protected static information Save => DateSystem.save;

    /// <summary>
    /// Host.Tap returns a reason when the tap is blocked, so any blocked tap fails the test.
    /// </summary>
    protected static void Tap(string name) => Assert.Null(Host.Tap(name));

    protected static void Enter(string name = "Rowan")
    {
        Host.Type("name", name);
        Tap("Enter");
    }

    /// <summary>
    /// Takes the component from the first named object that has one, and throws when none does.
    /// </summary>
    protected static T Find<T>(string name) =>
        Object.FindObjectsOfType<GameObject>(true).Select(g => g.name == name ? g.GetComponent<T>() : default).First(c => c != null);

    protected static string Text(string name) => Find<Text>(name).text;
    protected static string Sprite(string name) => Find<Image>(name).sprite.name;
    protected static bool Shown(string name) => Find<Transform>(name).gameObject.activeInHierarchy;
    protected static bool Notified(string text) => Host.screen.Contains("notification: " + text);

    public void Dispose() => Directory.Delete(folder, true);
}
