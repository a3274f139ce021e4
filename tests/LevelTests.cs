/*
 * Covers the level flow: coins flying to the counter, waves spawning and ending with stars, star
 * thresholds by hp, the SubWaves end check, the rewarded-ad revive or gift, and the win screen.
 * Saved progress lives in PlayerPrefs keys, so each test starts with Reset, which clears prefs,
 * and most follow it with Stats to load catalogues and money.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class LevelTests
{
    [Fact]
    public void CoinFliesToTheCounterAndAddsItsValue()
    {
        Reset();
        // Saved before Stats so the stats object restores 100 coins; the coin's 15 must land on
        // top, giving 115.
        PlayerPrefs.SetInt("money", 100);
        Stats();
        Level();
        GameObject counter = GameObject.FindGameObjectWithTag("money");
        // The counter sits at (3, 4) and the coin at the origin without gravity; after one frame
        // the coin's velocity is exactly that offset.
        counter.transform.position = new Vector3(3, 4);
        Text take = Label("take");
        LogicMoneyBar bar = With<LogicMoneyBar>(take.gameObject);
        GameObject coin = Obj("coin");
        With<Rigidbody2D>(coin, r => r.gravityScale = 0);
        CoinsSystem cs = With<CoinsSystem>(coin, c => c.money = 15);
        Run();
        Assert.Equal(new Vector2(3, 4), coin.GetComponent<Rigidbody2D>().velocity);

        // Touching the counter saves 115, adds 15 to HealthSystem.Money, sets addCoin on the
        // counter and destroys the coin.
        cs.OnTriggerEnter2D(counter.GetComponent<Collider2D>());
        Assert.Equal(115, PlayerPrefs.GetInt("money"));
        Assert.Equal(15, HealthSystem.Money);
        Assert.True(counter.GetComponent<Animator>().GetBool("addCoin"));
        Assert.True(cs == null);
        // After 60 frames the take label shows the 15 taken; reset makes it 0 on the next frame.
        Run(60);
        Assert.Equal("15", take.text);
        bar.reset();
        Run();
        Assert.Equal("0", take.text);
    }

    /// <summary>
    /// Kills every live enemy with Kill and the deadkill clip, then runs 102 frames so each one is
    /// destroyed and drops its coin.
    /// </summary>
    static void KillAll()
    {
        foreach (MovingAi ai in Object.FindObjectsOfType<MovingAi>())
        {
            ai.hs.Kill();
            ai.GetComponent<Animator>().Play("deadkill");
        }
        Run(102);
    }

    [Fact]
    public void WavesRunInTurnAndTheEndGivesStars()
    {
        Reset();
        // Scene 6 with level pref 1 makes Star:6-1 and activeLevel61 the keys checked at the end.
        SceneManager.LoadScene(6);
        statsSystem stats = Stats();
        PlayerPrefs.SetInt("level", 1);
        Player(-4, 0);
        GameObject coin = Level(), win = Obj("win"), level = Obj("level 2");
        win.SetActive(false);
        // The controller reads waves.json and starts inactive; slot 1 of WaveControllers matches
        // the level pref of 1, and its end event is counted by ended.
        waveControllerBeta wc = With<waveControllerBeta>(level, w =>
        {
            w.asset = new TextAsset(Data("waves.json"));
            w.pointToSpawn = Obj("spawn").transform;
            w.win = win;
        });
        level.SetActive(false);
        int ended = 0;
        With<WaveControllers>(Obj("controllers"), c =>
        {
            c.waveControllers[1] = level;
            c.endWaveControllers[1] = new UnityEvent();
            c.endWaveControllers[1].AddListener(() => ended++);
            // Enemy templates: orc and archer, both dropping the level coin.
            c.enemys = new[] { Enemy("orc", 100, coin), Enemy("archer", 100, coin) };
        });
        AutoDestory caption = With<AutoDestory>(Label("caption").gameObject);
        // After 60 frames the first wave has spawned three orcs.
        Run(60);
        Assert.Equal(3, Object.FindObjectsOfType<MovingAi>().Count(ai => ai.name == "orc(Clone)"));

        // Three kills leave three coins and the wave stays at 1; only once the coins are destroyed
        // does it move to 2, with two archers.
        KillAll();
        Assert.Equal(3, Object.FindObjectsOfType<CoinsSystem>().Length);
        Assert.Equal(1, wc.currentWave);
        foreach (CoinsSystem c in Object.FindObjectsOfType<CoinsSystem>()) Object.Destroy(c.gameObject);
        Run(60);
        Assert.Equal(2, wc.currentWave);
        Assert.Equal(2, Object.FindObjectsOfType<MovingAi>().Count(ai => ai.name == "archer(Clone)"));

        // The caption keeps the text given to start after the call with the wave object, and
        // waveCount reads 1; after the last kills it has faded below 0.05 alpha and disabled
        // itself.
        caption.start("Волна 2");
        caption.start(wc);
        Assert.Equal("Волна 2", caption.GetComponent<Text>().text);
        Assert.Equal(1, stats.statistic["waveCount"]);
        KillAll();
        Assert.False(caption.enabled);
        Assert.True(caption.GetComponent<Text>().color.a < 0.05f);
        foreach (CoinsSystem c in Object.FindObjectsOfType<CoinsSystem>()) Object.Destroy(c.gameObject);
        Run(3);
        // With the last wave and its coins gone, the end event fires once, the game pauses on the
        // win screen, progress becomes 2 and 3 stars are saved.
        Assert.Equal(1, ended);
        Assert.True(MenuSystem.isPause && win.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("activeLevel61"));
        Assert.Equal(3, PlayerPrefs.GetInt("Star:6-1"));
    }

    [Theory]
    [InlineData(49f, false, 1)]
    [InlineData(50f, false, 2)]
    [InlineData(75f, false, 3)]
    [InlineData(100f, true, 1)]
    public void StarsFollowTheHpLeft(float hp, bool revived, int stars)
    {
        Reset();
        SceneManager.LoadScene(6);
        Stats();
        HealthSystem hs = Player().hs;
        // Slot 0 and the Star:6-0 key match the unset level pref, which reads as 0.
        With<WaveControllers>(Obj("controllers"), c => c.endWaveControllers[0] = new UnityEvent());
        WaveController wc = With<WaveController>(Obj("level"), w => w.win = Obj("win"));
        Run();
        hs.hp = hp;
        hs.isRemove = revived;
        wc.active();
        Assert.Equal(stars, PlayerPrefs.GetInt("Star:6-0"));
    }

    [Fact]
    public void WaveEndsOnlyWhenEverySpawnIsDoneAndNoCoinIsLeft()
    {
        Reset();
        var wave = new SubWaves();
        // done has count 0 and is disabled; running is enabled and tracks one live enemy in
        // undObject.
        spawn done = With<spawn>(Obj("done"), s => s.count = 0), running = With<spawn>(Obj("running"));
        done.enabled = false;
        GameObject enemy = Obj("enemy");
        running.undObject.Add(enemy);
        wave.spawns.Add(done);
        wave.spawns.Add(running);
        // An enabled spawn fails the check, and so does a disabled one whose enemy is still alive.
        Assert.False(wave.noSpawn(true));
        running.enabled = false;
        Assert.False(wave.noSpawn(true));
        Object.Destroy(enemy);
        // With the enemy gone, passing false still yields false; only true passes.
        Assert.False(wave.noSpawn(false));
        Assert.True(wave.noSpawn(true));
    }

    [Fact]
    public void RewardedAdRevivesAfterDeathOtherwiseGivesAGift()
    {
        Reset();
        Stats();
        HealthSystem hs = Player().hs;
        hs.gifts = new[] { new GiftCode { money = 100, bullet = 2 } };
        hs.winScore.SetActive(false);
        Run();
        // 150 damage empties every life; the first ad call revives with one life, sets isRemove
        // and hides both game-over and revenge panels.
        hs.damage(150);
        Assert.Equal(0, hs.live);
        hs.ShowRewardedAd();
        Assert.Equal(1, hs.live);
        Assert.True(hs.isRemove);
        Assert.False(hs.gameOver.activeSelf || hs.revengeButton.activeSelf);

        // Called again with the player alive, the ad shows the win score and pays the only gift:
        // 100 money and bullet 2 bought.
        hs.ShowRewardedAd();
        Assert.True(hs.winScore.activeSelf);
        Assert.Equal(100, statsSystem.Inst.money);
        Assert.Equal(1, PlayerPrefs.GetInt("buy-bullet-2"));
    }

    [Fact]
    public void WinScreenPlaysTheWinClipAndGivesAGift()
    {
        Reset();
        AudioSource music = Stats().GetComponent<AudioSource>();
        AudioList.inst.playGameMusic();
        GameObject win = Obj("win");
        win.SetActive(false);
        WinBar bar = With<WinBar>(win, w =>
        {
            w.src = With<AudioSource>(win);
            w.winClip = new AudioClip();
            w.giftOpen = new AudioClip();
            w.textGift = Label("gift", Obj("gift panel", win.transform).transform);
        });
        bar.textGift.transform.parent.gameObject.SetActive(false);
        // giftCodes is private, so reflection sets a single 250-money gift; the string must match
        // WinBar's field name.
        typeof(WinBar).GetField("giftCodes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bar, new[] { new GiftCode { money = 250 } });
        // Activating the win object stops the game music and loads the win clip into the bar's own
        // source.
        win.SetActive(true);
        Assert.False(music.isPlaying);
        Assert.Same(bar.winClip, bar.src.clip);

        // The free gift adds 250 to both money tallies, shows the amount, reveals the gift panel
        // and swaps in the open clip.
        bar.ActiveGiftFree();
        Assert.Equal(250, statsSystem.Inst.money);
        Assert.Equal(250, HealthSystem.Money);
        Assert.Equal("250", bar.textGift.text);
        Assert.True(bar.textGift.transform.parent.gameObject.activeSelf);
        Assert.Same(bar.giftOpen, bar.src.clip);
    }
}
