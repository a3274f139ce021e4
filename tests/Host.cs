using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Layout;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the engine stand-in for the tests; the objects come from the example's Layout.
static class Host
{
    public const float Frame = 0.02f;

    public static void Run(int frames = 1) => EngineHost.RunFrames(frames, Frame);

    static readonly string[] scenes = { "menu", "locations", "stats", "levels", "shop", "empty", "location1", "location2" };

    // A fresh engine and game: no objects, prefs, listeners or catalogues; the build's eight scenes,
    // laid out by the given actions.
    public static void Reset(params (int scene, Action layout)[] layouts)
    {
        EngineHost.Reset(scenes.Select((name, i) => (name, layouts.FirstOrDefault(l => l.scene == i).layout)).ToArray());
        BulletSetings.CreateEmpty(null);
        SkinSettings.CreateEmpty(null);
        HealthSystem.Money = 0;
        MenuSystem.isPause = false;
    }

    // The stats object after its first frame: catalogues loaded, money restored.
    public static statsSystem Stats()
    {
        statsSystem stats = StatsObject();
        Run();
        return stats;
    }

    public static Text Label(string name = "text", Transform parent = null, string tag = "Untagged") => With<Text>(Obj(name, parent, tag));

    public static void Click(GameObject button) => button.GetComponent<Button>().onClick.Invoke();
}
