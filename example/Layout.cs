// The objects a scene or prefab holds, laid out in code as a scene file would hold them (no scene files
// exist). Used by the example's scenes and by the tests. Missing art is blank placeholders.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Layout
{
    public static string Data(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));

    public static GameObject Obj(string name = "obj", Transform parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    public static T With<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static void Body(GameObject g, float size)
    {
        With<Rigidbody2D>(g, r => r.gravityScale = 0);
        With<BoxCollider2D>(g, c => c.size = new Vector2(size, size));
        With<Animator>(g);
        With<SpriteRenderer>(g, s => s.sprite = new Sprite());
    }

    // The first scene's stats object: statsSystem with the shipped catalogues, AudioList, AudioSource.
    public static statsSystem StatsObject()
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
        return stats;
    }

    // The player named and tagged "player" (moving), its HealthSystem on the "hs" object, and a child
    // with Shoot and a bullet prefab for each catalogue entry. Needs the catalogue loaded.
    public static moving Player(float x = 0, float y = 0)
    {
        moving player = null;
        EngineHost.Layout(() =>
        {
            GameObject g = Obj("player", tag: "player", x: x, y: y);
            Body(g, 1);
            GameObject hs = Obj("health", tag: "hs");
            HealthSystem health = With<HealthSystem>(hs, h =>
            {
                h.player = g;
                h.maxLive = 1;
                h.src = With<AudioSource>(hs);
                h.hpLive = With<RectTransform>(Obj("hp bar", hs.transform));
                h.onNoHp = new UnityEvent();
                h.gameOver = Obj("game over", hs.transform);
                h.revengeButton = Obj("revenge", hs.transform);
                h.winScore = Obj("gift", hs.transform);
            });
            player = With<moving>(g, m => { m.hs = health; m.src = With<AudioSource>(g); m.movingSound = new AudioClip(); });
            GameObject gun = Obj("gun", g.transform, x: x, y: y);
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

    // A location's main camera on its background, the money counter and the coin prefab enemies drop.
    public static GameObject Level()
    {
        GameObject fon = Obj("background");
        With<BoxCollider2D>(fon, c => c.size = new Vector2(18, 8));
        GameObject camera = Obj("camera", tag: "MainCamera");
        With<Camera>(camera);
        With<AutoCamera>(camera, a => a.fon = fon);
        GameObject counter = Obj("money counter", tag: "money", x: -8, y: 3.5f);
        With<BoxCollider2D>(counter);
        With<UpScale>(counter, u => u.anim = With<Animator>(counter));
        GameObject coin = EngineHost.Prefab("coin");
        Body(coin, 0.5f);
        With<CoinsSystem>(coin);
        return coin;
    }

    public static GameObject Bullet(bool enemy = false)
    {
        GameObject bullet = EngineHost.Prefab(enemy ? "enemy bullet" : "bullet");
        Body(bullet, 0.3f);
        With<colideBullet>(bullet, c => c.AIbullet = enemy);
        With<movingBullet>(bullet);
        return bullet;
    }

    public static GameObject Enemy(string name, float hp, GameObject coin)
    {
        GameObject enemy = EngineHost.Prefab(name);
        enemy.tag = "Enemy";
        Body(enemy, 1);
        With<HealthSystemAI>(enemy, h => { h.hp = h.maxHPArmor = hp; h.hpAI = Obj("hp", enemy.transform); h.dead = new UnityEvent(); });
        With<MovingAi>(enemy, m => { m.coins = coin; m.moveSpeed = 1.5f; });
        With<ShootAI>(Obj("gun", enemy.transform), s => { s.bullet = Bullet(true); s.endSpeed = 6; s.damage = 5; });
        return enemy;
    }
}
