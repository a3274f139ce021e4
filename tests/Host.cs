using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Lays out what a scene would hold, as the tests need it, on the engine stand-in.
static class Host
{
    public const float Frame = 0.02f;

    public static void Run(int frames = 1) => EngineHost.RunFrames(frames, Frame);

    public static string Data(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));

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
        if (run) Run();
        return stats;
    }

    // The player as a level holds it: moving and its HealthSystem (on the "hs" object), and a child
    // with Shoot and a bullet prefab for each catalogue entry. Needs the catalogue loaded.
    public static moving Player(float x = 0, float y = 0)
    {
        moving player = null;
        EngineHost.Layout(() =>
        {
            GameObject g = Obj("player", tag: "player");
            g.transform.position = new Vector3(x, y);
            With<Rigidbody2D>(g, r => r.gravityScale = 0);
            With<Animator>(g);
            With<SpriteRenderer>(g);
            With<BoxCollider2D>(g);
            GameObject hs = Obj("health", tag: "hs");
            HealthSystem health = With<HealthSystem>(hs, h =>
            {
                h.player = g;
                h.maxLive = 1;
                h.src = With<AudioSource>(hs);
                h.hpLive = With<RectTransform>(Obj("bar", hs.transform));
                h.onNoHp = new UnityEvent();
                h.gameOver = Obj("game over", hs.transform);
                h.revengeButton = Obj("revenge", hs.transform);
                h.winScore = Obj("gift", hs.transform);
            });
            player = With<moving>(g, m => { m.hs = health; m.src = With<AudioSource>(g); m.movingSound = new AudioClip(); });
            GameObject gun = Obj("gun", g.transform);
            With<Shoot>(gun, s =>
            {
                s.hs = health;
                s.src = With<AudioSource>(gun);
                s.animButton = With<Image>(Obj("reload"));
                s.spriteList = new[] { new Sprite(), new Sprite() };
                s.bulletPrefarbs = BulletSetings.bulletList.Keys.Select(i => Bullet()).ToArray();
            });
        });
        return player;
    }

    public static GameObject Bullet(bool enemy = false)
    {
        GameObject bullet = EngineHost.Prefab("bullet");
        With<Rigidbody2D>(bullet, r => r.gravityScale = 0);
        With<Animator>(bullet);
        With<BoxCollider2D>(bullet);
        With<SpriteRenderer>(bullet, s => s.sprite = new Sprite());
        With<colideBullet>(bullet, c => c.AIbullet = enemy);
        With<movingBullet>(bullet);
        return bullet;
    }

    // A location's camera on its background, the money counter and the coin prefab enemies drop.
    public static GameObject Level()
    {
        GameObject fon = Obj("background");
        With<BoxCollider2D>(fon, c => c.size = new Vector2(10, 6));
        GameObject camera = Obj("camera", tag: "MainCamera");
        With<Camera>(camera);
        With<AutoCamera>(camera, a => a.fon = fon);
        GameObject counter = Obj("counter", tag: "money");
        With<BoxCollider2D>(counter);
        With<UpScale>(counter, u => u.anim = With<Animator>(counter));
        GameObject coin = EngineHost.Prefab("coin");
        With<Rigidbody2D>(coin, r => r.gravityScale = 0);
        With<CoinsSystem>(coin);
        return coin;
    }

    public static GameObject Enemy(string name, GameObject coin)
    {
        GameObject enemy = EngineHost.Prefab(name);
        enemy.tag = "Enemy";
        With<Rigidbody2D>(enemy, r => r.gravityScale = 0);
        With<Animator>(enemy);
        With<SpriteRenderer>(enemy);
        With<BoxCollider2D>(enemy);
        With<HealthSystemAI>(enemy, h => { h.hpAI = Obj("hp", enemy.transform); h.dead = new UnityEvent(); });
        With<MovingAi>(enemy, m => { m.coins = coin; m.moveSpeed = 1; m.price = 15; });
        With<ShootAI>(Obj("gun", enemy.transform), s => { s.bullet = Bullet(true); s.endSpeed = 6; s.damage = 8; });
        return enemy;
    }

    public static void Click(GameObject button) => button.GetComponent<Button>().onClick.Invoke();
}
