// The host's part, as Unity plays it: lists the build's scenes, lays out their objects (a scene file's
// work), runs frames, and does what the engine stand-in leaves to the host: the player's taps, the
// trigger handlers of overlapping colliders and the animator states the scripts wait for.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Layout;
using Object = UnityEngine.Object;

static class Program
{
    /// <summary>
    /// One frame is 0.02 s of game time; at timeScale 1 and the default fixedDeltaTime of 0.02,
    /// each RunFrame does exactly one FixedUpdate and physics step.
    /// </summary>
    const float Frame = 0.02f;
    /// <summary>
    /// Set by the first wave controller's end listener; it stops the play loop and the wave log in
    /// Play.
    /// </summary>
    static bool ended;

    static void Main()
    {
        // The order fixes the build indices used below: menu is 0, levels is 3, location1 is 6.
        EngineHost.Reset(("menu", Menu), ("locations", null), ("stats", null), ("levels", Levels),
            ("shop", null), ("empty", Empty), ("location1", Location));
        SceneManager.LoadScene(0);
        // One frame lets the menu's behaviours run Start and Update before the money text is read.
        EngineHost.RunFrame(Frame);
        Console.WriteLine($"Деньги на счету: {GameObject.FindGameObjectWithTag("statusText").GetComponent<Text>().text}");

        // The locations screen opens the first location; its level list loads level 0.
        statsSystem.Inst.currentScene = SelectScene.idLevelStart;
        SceneManager.LoadScene(3);
        Object.FindObjectOfType<scrollLevel>().loadLevel(0);
        // The loop runs at most 60000 frames, which is 1200 seconds of game time at 0.02 s each.
        for (int frame = 0; frame < 60000 && !ended; frame++) Play();
        if (!ended) Console.WriteLine("Уровень не закончен");
    }

    static void Menu() => StatsObject().statsText = With<Text>(Obj("money", tag: "statusText"));

    static void Levels() => With<scrollLevel>(Obj("levels"));

    static void Empty() => With<PRELOAD>(Obj("preload"));

    static void Location()
    {
        GameObject coin = Level();
        // Each wall is 1 wide and 20 tall, so its inner edge sits at x = ±9, the edge of the
        // 18-wide background; Triggers tests every bullet against them.
        foreach (float x in new[] { -9.5f, 9.5f })
            With<BoxCollider2D>(Obj("wall", tag: "wall", x: x), c => c.size = new Vector2(1, 20));
        Player(-6).hs.onNoHp.AddListener(() => Console.WriteLine("Игрок погиб"));
        GameObject counter = GameObject.FindGameObjectWithTag("money");
        With<Text>(counter);
        With<LogicMoneyBar>(counter);

        GameObject win = Obj("win panel");
        With<WinBar>(win, w => { w.src = With<AudioSource>(win); w.winClip = new AudioClip(); w.textGift = With<Text>(Obj("gift", Obj("gift panel", win.transform).transform)); });
        win.SetActive(false);

        GameObject controllers = Obj("wave controllers");
        GameObject level = Obj("level 1", controllers.transform);
        With<waveControllerBeta>(level, w =>
        {
            w.asset = new TextAsset(Data("waves.json"));
            w.pointToSpawn = Obj("spawn point", x: 6).transform;
            w.win = win;
        });
        // The engine gives an inactive object's behaviours no Start or updates, so this wave
        // controller stays idle until the object is activated.
        level.SetActive(false);
        With<WaveControllers>(controllers, c =>
        {
            c.waveControllers[0] = level;
            // Every slot gets an event, but only slot 0, which matches waveControllers[0], gets
            // the listener that ends the run. With location1 at build index 6, the stars are read
            // from key Star:6-0.
            for (int i = 0; i < c.endWaveControllers.Length; i++) c.endWaveControllers[i] = new UnityEvent();
            c.endWaveControllers[0].AddListener(() =>
            {
                ended = true;
                Console.WriteLine($"Уровень пройден: деньги {statsSystem.Inst.money} (за уровень {HealthSystem.Money}), " +
                    $"звёзд {PlayerPrefs.GetInt("Star:" + SceneManager.GetActiveScene().buildIndex + "-0")}");
            });
            c.enemys = new[] { Enemy("orc", 30, coin), Enemy("orc archer", 40, coin) };
            // foreach gives each pass its own variable, so each listener prints the name of its
            // own prefab, not a clone's name.
            foreach (GameObject enemy in c.enemys)
                enemy.GetComponent<HealthSystemAI>().dead.AddListener(() => Console.WriteLine($"Враг убит: {enemy.name}"));
        });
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
            Object.FindObjectOfType<Shoot>().Fire();
            Animate(player.GetComponent<Animator>());
        }
        lastPlayer = player;
        foreach (MovingAi enemy in enemies)
        {
            Animator anim = enemy.GetComponent<Animator>();
            // The host stands in for an attack state here: when kick is set, it calls Test's
            // OnStateEnter with the current state, then marks the enemy's gun to shoot.
            if (anim.GetBool("kick"))
            {
                new Test().OnStateEnter(anim, anim.GetCurrentAnimatorStateInfo(0), 0);
                enemy.GetComponentInChildren<ShootAI>().isShoot = true;
            }
            Animate(anim);
        }
        Triggers();

        waveControllerBeta level = Object.FindObjectOfType<waveControllerBeta>();
        // Logs each change of the wave number once; wave starts at 0, so wave 0 itself is never
        // printed.
        if (level && level.currentWave != wave && !ended)
        {
            wave = level.currentWave;
            Console.WriteLine($"Волна {wave}");
        }
    }

    static void Animate(Animator anim) => anim.Play(anim.GetBool("dead") ? "deadkill" : "idle");

    /// <summary>
    /// Both components need a Collider2D; the overlap is the stub's bounds test at call time.
    /// </summary>
    static bool Touch(Component a, Component b) => a.GetComponent<Collider2D>().IsTouching(b.GetComponent<Collider2D>());

    // Bullets and coins reach their trigger handlers from their second frame on, once their scripts have started.
    static Component[] lastFrame = { };

    static void Triggers()
    {
        GameObject[] walls = GameObject.FindGameObjectsWithTag("wall");
        colideBullet[] bullets = Object.FindObjectsOfType<colideBullet>();
        CoinsSystem[] coins = Object.FindObjectsOfType<CoinsSystem>();
        // An enemy bullet aims at the player tag, any other bullet at Enemy, and walls stop both;
        // isStop is checked again because an earlier hit in the same frame may have stopped the
        // bullet.
        foreach (colideBullet bullet in bullets.Where(b => !b.isStop && lastFrame.Contains(b)))
        {
            string target = bullet.AIbullet ? "player" : "Enemy";
            foreach (GameObject hit in walls.Concat(GameObject.FindGameObjectsWithTag(target)))
                if (!bullet.isStop && Touch(bullet, hit.transform)) bullet.OnTriggerStay2D(hit.GetComponent<Collider2D>());
        }
        GameObject counter = GameObject.FindGameObjectWithTag("money");
        foreach (CoinsSystem coin in coins.Where(lastFrame.Contains))
            if (counter && Touch(coin, counter.transform)) coin.OnTriggerEnter2D(counter.GetComponent<Collider2D>());
        // Example: a bullet that appears during frame 10 is listed here in frame 10, runs Start at
        // the start of frame 11, and is tested in frame 11's Triggers.
        lastFrame = bullets.Concat<Component>(coins).ToArray();
    }
}
