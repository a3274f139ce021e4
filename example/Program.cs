// The host's part, as Unity plays it: lists the build's scenes, lays out their objects (a scene file's
// work), runs frames, and does what the engine stand-in leaves to the host: the player's taps, the
// trigger handlers of overlapping colliders and the animator states the scripts wait for.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    const float Frame = 0.02f;
    static string Data(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));
    static bool ended;

    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static T With<T>(GameObject g, Action<T> set = null) where T : Component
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

    static void Main()
    {
        EngineHost.Reset(("menu", Menu), ("locations", null), ("stats", null), ("levels", Levels),
            ("shop", null), ("empty", Empty), ("location1", Location));
        SceneManager.LoadScene(0);
        EngineHost.RunFrame(Frame);
        Console.WriteLine($"Деньги на счету: {GameObject.FindGameObjectWithTag("statusText").GetComponent<Text>().text}");

        // The locations screen opens the first location; its level list loads level 0.
        statsSystem.Inst.currentScene = SelectScene.idLevelStart;
        SceneManager.LoadScene(3);
        Object.FindObjectOfType<scrollLevel>().loadLevel(0);
        for (int frame = 0; frame < 60000 && !ended; frame++) Play();
        if (!ended) Console.WriteLine("Уровень не закончен");
    }

    static void Menu()
    {
        GameObject stats = Obj("stats", tag: "statsObject");
        With<AudioSource>(stats);
        With<statsSystem>(stats, s =>
        {
            s.isPlayer = true;
            s.bulletDesc = new TextAsset(Data("bullets.json"));
            s.heroesDesc = new TextAsset(Data("heroes.json"));
        });
        With<AudioList>(stats, a => { a.menu = new AudioClip(); a.gameWar = new[] { new AudioClip() }; });
        stats.GetComponent<statsSystem>().statsText = With<Text>(Obj("money", tag: "statusText"));
    }

    static void Levels() => With<scrollLevel>(Obj("levels"));

    static void Empty() => With<PRELOAD>(Obj("preload"));

    static void Location()
    {
        GameObject fon = Obj("background");
        With<BoxCollider2D>(fon, c => c.size = new Vector2(18, 8));
        GameObject camera = Obj("camera", tag: "MainCamera");
        With<Camera>(camera);
        With<AutoCamera>(camera, a => a.fon = fon);
        foreach (float x in new[] { -9.5f, 9.5f })
            With<BoxCollider2D>(Obj("wall", tag: "wall", x: x), c => c.size = new Vector2(1, 20));

        GameObject player = Obj("player", tag: "player", x: -6);
        Body(player, 1);
        GameObject hsObject = Obj("health", tag: "hs");
        HealthSystem hs = With<HealthSystem>(hsObject, h =>
        {
            h.player = player;
            h.maxLive = 1;
            h.src = With<AudioSource>(hsObject);
            h.hpLive = With<RectTransform>(Obj("hp bar", hsObject.transform));
            h.gameOver = Obj("game over", hsObject.transform);
            h.revengeButton = Obj("revenge", hsObject.transform);
            h.winScore = Obj("gift", hsObject.transform);
            h.panelForHealth = Obj("panel", hsObject.transform);
            h.onNoHp = new UnityEvent();
            h.onNoHp.AddListener(() => Console.WriteLine("Игрок погиб"));
            foreach (GameObject g in new[] { h.gameOver, h.revengeButton, h.winScore }) g.SetActive(false);
        });
        With<moving>(player, m => { m.hs = hs; m.src = With<AudioSource>(player); m.movingSound = new AudioClip(); });
        GameObject gun = Obj("gun", player.transform, x: -6);
        With<Shoot>(gun, s =>
        {
            s.hs = hs;
            s.src = With<AudioSource>(gun);
            s.animButton = With<Image>(Obj("reload"));
            s.spriteList = new[] { new Sprite(), new Sprite() };
            s.bulletPrefarbs = Enumerable.Range(0, BulletSetings.bulletList.Count).Select(i => Bullet("bullet" + i, false)).ToArray();
        });

        GameObject counter = Obj("money counter", tag: "money", x: -8, y: 3.5f);
        With<BoxCollider2D>(counter);
        With<UpScale>(counter, u => u.anim = With<Animator>(counter));
        With<Text>(counter);
        With<LogicMoneyBar>(counter);

        GameObject win = Obj("win panel");
        With<WinBar>(win, w => { w.src = With<AudioSource>(win); w.winClip = new AudioClip(); w.textGift = With<Text>(Obj("gift", Obj("gift panel", win.transform).transform)); });
        win.SetActive(false);

        GameObject coin = EngineHost.Prefab("coin");
        Body(coin, 0.5f);
        With<CoinsSystem>(coin);
        GameObject enemyBullet = Bullet("enemy bullet", true);

        GameObject controllers = Obj("wave controllers");
        GameObject level = Obj("level 1", controllers.transform);
        With<waveControllerBeta>(level, w =>
        {
            w.asset = new TextAsset(Data("waves.json"));
            w.pointToSpawn = Obj("spawn point", x: 6).transform;
            w.win = win;
        });
        level.SetActive(false);
        With<WaveControllers>(controllers, c =>
        {
            c.waveControllers[0] = level;
            for (int i = 0; i < c.endWaveControllers.Length; i++) c.endWaveControllers[i] = new UnityEvent();
            c.endWaveControllers[0].AddListener(() =>
            {
                ended = true;
                Console.WriteLine($"Уровень пройден: деньги {statsSystem.Inst.money} (за уровень {HealthSystem.Money}), " +
                    $"звёзд {PlayerPrefs.GetInt("Star:" + SceneManager.GetActiveScene().buildIndex + "-0")}");
            });
            c.enemys = new[] { Enemy("orc", 30, coin, enemyBullet), Enemy("orc archer", 40, coin, enemyBullet) };
        });
    }

    static GameObject Bullet(string name, bool enemy)
    {
        GameObject bullet = EngineHost.Prefab(name);
        Body(bullet, 0.3f);
        With<colideBullet>(bullet, c => c.AIbullet = enemy);
        With<movingBullet>(bullet);
        return bullet;
    }

    static GameObject Enemy(string name, float hp, GameObject coin, GameObject bullet)
    {
        GameObject enemy = EngineHost.Prefab(name);
        enemy.tag = "Enemy";
        Body(enemy, 1);
        GameObject bar = Obj("hp", enemy.transform);
        With<HealthSystemAI>(enemy, h =>
        {
            h.hp = h.maxHPArmor = hp;
            h.hpAI = bar;
            h.dead = new UnityEvent();
            h.dead.AddListener(() => Console.WriteLine($"Враг убит: {name}"));
        });
        With<MovingAi>(enemy, m => { m.coins = coin; m.moveSpeed = 1.5f; });
        With<ShootAI>(Obj("gun", enemy.transform), s => { s.bullet = bullet; s.endSpeed = 6; s.damage = 5; });
        return enemy;
    }

    static int wave;
    static GameObject lastPlayer;

    // One frame as a player and the engine's animation and collision parts would give it.
    static void Play()
    {
        EngineHost.RunFrame(Frame);
        GameObject player = GameObject.Find("player");
        MovingAi[] enemies = Object.FindObjectsOfType<MovingAi>();
        // Taps reach the player from its second frame on, once its scripts have started.
        if (player && player == lastPlayer)
        {
            MovingAi target = enemies.Where(e => !e.GetComponent<Animator>().GetBool("dead")).OrderBy(e => e.transform.position.x).FirstOrDefault();
            float dy = target ? target.transform.position.y - player.transform.position.y : 0;
            if (Math.Abs(dy) > 0.3f) player.GetComponent<moving>().onDragTrue(new Vector3(0, Math.Sign(dy)));
            Object.FindObjectOfType<Shoot>().Fire();
            Animate(player.GetComponent<Animator>());
        }
        lastPlayer = player;
        foreach (MovingAi enemy in enemies)
        {
            Animator anim = enemy.GetComponent<Animator>();
            if (anim.GetBool("kick"))
            {
                new Test().OnStateEnter(anim, anim.GetCurrentAnimatorStateInfo(0), 0);
                enemy.GetComponentInChildren<ShootAI>().isShoot = true;
            }
            Animate(anim);
        }
        Triggers();

        waveControllerBeta level = Object.FindObjectOfType<waveControllerBeta>();
        if (level && level.currentWave != wave && !ended)
        {
            wave = level.currentWave;
            Console.WriteLine($"Волна {wave}");
        }
    }

    static void Animate(Animator anim) => anim.Play(anim.GetBool("dead") ? "deadkill" : "idle");

    static bool Touch(Component a, Component b) => a.GetComponent<Collider2D>().IsTouching(b.GetComponent<Collider2D>());

    static void Triggers()
    {
        GameObject[] walls = GameObject.FindGameObjectsWithTag("wall");
        foreach (colideBullet bullet in Object.FindObjectsOfType<colideBullet>().Where(b => !b.isStop))
        {
            string target = bullet.AIbullet ? "player" : "Enemy";
            foreach (GameObject hit in walls.Concat(GameObject.FindGameObjectsWithTag(target)))
                if (!bullet.isStop && Touch(bullet, hit.transform)) bullet.OnTriggerStay2D(hit.GetComponent<Collider2D>());
        }
        GameObject counter = GameObject.FindGameObjectWithTag("money");
        foreach (CoinsSystem coin in Object.FindObjectsOfType<CoinsSystem>())
            if (counter && Touch(coin, counter.transform)) coin.OnTriggerEnter2D(counter.GetComponent<Collider2D>());
    }
}
