using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Lays out what a scene would hold, as the tests need it, on the engine stand-in.
static class Host
{
    public const float Frame = 0.02f;

    public static string Data(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));

    // A fresh engine and game: no objects, prefs, listeners or catalogues.
    public static void Reset(params (string, Action)[] scenes)
    {
        EngineHost.Reset(scenes);
        BulletSetings.CreateEmpty(null);
        SkinSettings.CreateEmpty(null);
        HealthSystem.Money = 0;
        MenuSystem.isPause = false;
    }

    public static GameObject Obj(string name = "obj", Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.SetParent(parent);
        return g;
    }

    public static T With<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static Text Label(string name = "text", Transform parent = null, string tag = "Untagged") => With<Text>(Obj(name, parent, tag));

    // The menu's stats object (statsSystem with the shipped catalogues, AudioList, AudioSource).
    public static statsSystem Stats(bool run = true)
    {
        statsSystem stats = null;
        EngineHost.Layout(() =>
        {
            GameObject g = Obj("stats", tag: "statsObject");
            With<AudioSource>(g);
            stats = With<statsSystem>(g, s =>
            {
                s.isPlayer = true;
                s.bulletDesc = new TextAsset(Data("bullets.json"));
                s.heroesDesc = new TextAsset(Data("heroes.json"));
            });
            With<AudioList>(g, a => { a.menu = new AudioClip(); a.gameWar = new[] { new AudioClip() }; a.sceneMusic = new[] { new AudioClip() }; });
        });
        if (run) EngineHost.RunFrame(Frame);
        return stats;
    }

    public static void Click(GameObject button) => button.GetComponent<Button>().onClick.Invoke();
}
