/*
 * Runs the game without a player: Start builds the boot scene and steps frames through PlayerLoop,
 * Tap and Type act on UI objects found by name, and Report compares the objects now present with
 * those seen at the last report and adds lines to screen. An object counts as on screen only when
 * it is active in the hierarchy and neither it nor any parent has a zero x or y scale. Overlays
 * registered through Cover block the buttons beneath them. SceneLoaded clears the per-scene state
 * and bumps a counter that Frames and Report compare, so Frames runs an extra frame and Report
 * starts its comparison over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppodealAds.Unity.Android;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the Unity player's part: starts the game from its boot scene, drives the frames, delivers
/// the player's taps, and reports what changed on the screen.
/// </summary>
public static class Host
{
    /// <summary>What the player has been shown since the last read.</summary>
    public static readonly List<string> screen = new List<string>();

    /// <summary>
    /// Pairs added by Cover. A null covered means the overlay blocks every button outside itself.
    /// </summary>
    static readonly List<(GameObject overlay, GameObject covered)> overlays = new List<(GameObject, GameObject)>();
    /// <summary>
    /// Components whose content Report leaves out.
    /// </summary>
    static readonly HashSet<Component> quiet = new HashSet<Component>();
    /// <summary>
    /// Last value printed for each component, so Report prints only changes.
    /// </summary>
    static readonly Dictionary<Component, string> shownValues = new Dictionary<Component, string>();
    /// <summary>
    /// Every object, and the visible objects, as of the last Report.
    /// </summary>
    static HashSet<GameObject> existing = new HashSet<GameObject>(), visible = new HashSet<GameObject>();
    /// <summary>
    /// scenesLoaded counts SceneLoaded calls, and scenesReported is the count Report last saw; a
    /// difference means a new scene.
    /// </summary>
    static int scenesLoaded, scenesReported;

    static Host() => Application.urlOpened += url => Show("page opened: " + url);

    /// <summary>Starts the game as a new process would, with its save in saveFolder.</summary>
    public static void Start(string saveFolder, bool noAds)
    {
        // Reset first so that each start begins with a fresh player loop.
        PlayerLoop.Reset();
        if (saveFolder != null)
            Application.persistentDataPath = saveFolder;
        AndroidAppodealClient.noAds = noAds;
        // Registered before the boot scene is built, because the boot scene loads Main.
        SceneManager.scenes["Main"] = Scenes.BuildMain;
        Scenes.BuildBoot();
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            int loaded = scenesLoaded;
            PlayerLoop.Frame();
            // A scene loaded at the end of this frame starts its scripts on the next one.
            if (scenesLoaded != loaded)
                PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// Rounds to whole frames: if deltaTime were 0.02, waiting 2 seconds would run 100 frames.
    /// </summary>
    public static void Wait(float seconds) => Frames((int)Math.Round(seconds / Time.deltaTime));

    /// <summary>Taps the button when it is on screen and interactable; else says why not.</summary>
    public static string Tap(string name)
    {
        // Inactive buttons are found too. The sort puts tappable buttons first and on-screen ones
        // next, so when several buttons share a name, such as the pages' "Back" buttons, the
        // tappable one is pressed. If none can be tapped, the first button's reason is reported.
        var buttons = Object.FindObjectsOfType<Button>(true).Where(b => b.gameObject.name == name)
            .OrderBy(b => WhyNot(b) != null).ThenBy(b => !OnScreen(b.gameObject)).ToList();
        var reason = buttons.Count == 0 ? "there is no button " + name : WhyNot(buttons[0]);
        if (reason == null)
            buttons[0].Press();
        else
            Show(reason);
        // One frame runs after every tap, even a refused one, so its effects show in the next
        // Report.
        Frames(1);
        return reason;
    }

    public static IEnumerable<string> Tappable() =>
        Object.FindObjectsOfType<Button>(true).Where(b => WhyNot(b) == null).Select(b => b.gameObject.name);

    public static string Type(string name, string text)
    {
        // Only active fields are searched, and only one on screen is used.
        var field = Object.FindObjectsOfType<InputField>(false).FirstOrDefault(f => f.gameObject.name == name && OnScreen(f.gameObject));
        if (field != null)
            field.text = text;
        else
            Show("there is no field " + name + " on screen");
        Frames(1);
        return field == null ? "no field" : null;
    }

    public static void Pause()
    {
        PlayerLoop.Pause(true);
        PlayerLoop.Pause(false);
        Frames(1);
    }

    public static void Quit() => PlayerLoop.Quit();

    /// <summary>
    /// Returns null when the button can be tapped; otherwise it returns the first reason found,
    /// checking on-screen, then covered, then interactable.
    /// </summary>
    static string WhyNot(Button button)
    {
        if (!OnScreen(button.gameObject))
            return button.gameObject.name + " is not on screen";
        // An overlay blocks the button when it is on screen, the button is not inside it, and it
        // covers either everything or the subtree holding the button. With no match,
        // FirstOrDefault gives a default tuple whose overlay is null.
        var cover = overlays.FirstOrDefault(o => OnScreen(o.overlay) && !Under(button.gameObject, o.overlay)
            && (o.covered == null || Under(button.gameObject, o.covered))).overlay;
        if (cover != null)
            return button.gameObject.name + " is covered by " + cover.name;
        return button.interactable ? null : button.gameObject.name + " is not interactable";
    }

    static bool OnScreen(GameObject gameObject)
    {
        // The walk starts at the object itself. A zero scale anywhere up the chain hides it even
        // while it is active, as with AchievementsMenu.
        for (var t = gameObject.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0)
                return false;
        return gameObject.activeInHierarchy;
    }

    static bool Under(GameObject gameObject, GameObject ancestor)
    {
        for (var t = gameObject.transform; t != null; t = t.parent)
            if (t.gameObject == ancestor)
                return true;
        return false;
    }

    // Called by the scene builder.
    internal static void Show(string line) => screen.Add(line);
    internal static void Quiet(Component component) => quiet.Add(component);

    /// <summary>While overlay is shown it covers the buttons under covered, or all others when null.</summary>
    internal static void Cover(GameObject overlay, GameObject covered) => overlays.Add((overlay, covered));

    internal static void SceneLoaded()
    {
        // Overlays and quiet components belong to the old scene's objects.
        overlays.Clear();
        quiet.Clear();
        scenesLoaded++;
    }

    /// <summary>Adds to the screen each object shown, hidden, created or removed, and each changed content.</summary>
    public static void Report()
    {
        var all = Object.FindObjectsOfType<GameObject>(true);
        var nowVisible = all.Where(OnScreen).ToHashSet();
        bool newScene = scenesLoaded != scenesReported;
        scenesReported = scenesLoaded;
        // On a new scene the earlier sets are forgotten, so no object is announced as created or
        // removed, and each shown object only prints its values as "name: value" lines.
        if (newScene)
        {
            Show("-- Main scene --");
            existing.Clear();
            visible.Clear();
            shownValues.Clear();
        }
        // Only removed objects that were visible are reported.
        foreach (var gone in existing.Except(all).Where(visible.Contains))
            Show("removed " + gone.name);
        foreach (var gameObject in all)
        {
            var parent = gameObject.transform.parent?.gameObject;
            bool shown = nowVisible.Contains(gameObject), created = !existing.Contains(gameObject);
            var values = new List<string>();
            foreach (var component in gameObject.GetComponents<Component>())
            {
                // A hidden or quiet component gets no value, and its stored value is dropped, so
                // it is printed again when it reappears.
                var value = shown && !quiet.Contains(component) ? Value(component) : null;
                // A Button's default is "enabled", so a newly shown button prints nothing unless
                // it is disabled.
                if (value != null && value != shownValues.GetValueOrDefault(component, component is Button ? "enabled" : null))
                    values.Add(value);
                if (value == null)
                    shownValues.Remove(component);
                else
                    shownValues[component] = value;
            }
            // When a parent's visibility changed, the child's change follows from it, so the child
            // prints only its values.
            bool parentChanged = parent != null && visible.Contains(parent) != nowVisible.Contains(parent);
            // Visibility flips produce lines such as "shown Drop" followed by its values. A newly
            // created object is announced only if it is shown; a hidden one stays silent.
            if (!newScene && shown != visible.Contains(gameObject) && !parentChanged && (shown || !created))
                Show((created ? "created " : shown ? "shown " : "hidden ") + gameObject.name + string.Concat(values.Select(v => " " + v)));
            else
                screen.AddRange(values.Select(v => gameObject.name + ": " + v));
        }
        existing = all.ToHashSet();
        visible = nowVisible;
    }

    /// <summary>
    /// An empty Text or an Image without a sprite gives null, so it counts as having no content.
    /// </summary>
    static string Value(Component component) => component switch
    {
        Text text when text.text != "" => "\"" + text.text + "\"",
        InputField field => "typed \"" + field.text + "\"",
        Image image when image.sprite != null => "[" + image.sprite.name + "]",
        Button button => button.interactable ? "enabled" : "disabled",
        _ => null,
    };
}
