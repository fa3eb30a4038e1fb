/*
 * Reads the JSON arrays in the Data folder beside the running program into ScriptableObject
 * assets, and hands out named sprites and audio clips. The static constructor installs a reference
 * resolver before loading anything, so a sprite named in the JSON becomes the cached Art sprite
 * and any other reference becomes the loaded brawler of that name. Brawlers load first, so the
 * files loaded after them can name brawlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Loads the game's assets from the data files shipped with it (Data/*.json), filling their
/// serialized fields as Unity's loader does. Art and sound are blank placeholders with names.
/// </summary>
public static class Assets
{
    /// <summary>
    /// One Sprite per name, filled lazily by Art, so asking for the same name twice gives the same
    /// object.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };
    public static readonly Brawler[] brawlers;
    public static readonly Box[] boxes;
    public static readonly Achievement[] achievements;
    public static readonly Bonus[] bonuses;
    public static readonly GemsPack[] packs;
    public static readonly CoefficientSprites coefficients;
    /// <summary>
    /// Names run "Icon 0" to "Icon 38". Static initializers run in textual order before the
    /// constructor body, so sprites already exists here.
    /// </summary>
    public static readonly Sprite[] icons = Enumerable.Range(0, 39).Select(i => Art("Icon " + i)).ToArray();

    static Assets()
    {
        // Any non-sprite reference is looked up among brawlers by name; Single throws if no
        // brawler or several brawlers have that name.
        JsonUtility.referenceResolver = (type, name) => type == typeof(Sprite) ? Art(name) : brawlers.Single(b => b.name == name);
        // Sorted by BrawlerID, so the array follows the IDs, not the file order.
        brawlers = Load<Brawler>("brawlers.json").OrderBy(b => b.BrawlerID).ToArray();
        boxes = Load<Box>("boxes.json");
        achievements = Load<Achievement>("achievements.json").OrderBy(a => a.ID).ToArray();
        bonuses = Load<Bonus>("bonuses.json");
        packs = Load<GemsPack>("gemspacks.json");
        coefficients = JsonUtility.FromJson<CoefficientSprites>(Read("coefficients.json"));
    }

    public static Sprite Art(string name) => sprites.TryGetValue(name, out var sprite) ? sprite : sprites[name] = new Sprite { name = name };

    public static AudioClip Sound(string name) => new AudioClip { name = name };

    /// <summary>
    /// Each array element becomes a new instance, and its name is taken from the "name" key before
    /// the remaining fields are filled from the same JSON.
    /// </summary>
    static T[] Load<T>(string file) where T : ScriptableObject, new() =>
        JsonNode.Parse(Read(file)).AsArray().Select(node =>
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = (string)node["name"];
            JsonUtility.FromJsonOverwrite(node.ToJsonString(), asset);
            return asset;
        }).ToArray();

    /// <summary>
    /// The path starts from AppContext.BaseDirectory, so it does not depend on the working
    /// directory.
    /// </summary>
    static string Read(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));
}
