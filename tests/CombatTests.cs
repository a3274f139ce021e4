/*
 * Exercises bullets, debuff timers, the two health systems and a full enemy against the
 * frame-stepping host. Each test starts with Reset, builds targets and bullets through small
 * factories and steps time with Run at 0.02 s a frame. Hits are delivered by calling
 * OnTriggerStay2D directly with a target's collider, so the order of hits is the order of the
 * calls as written. Assertions then read what the game code wrote back onto components, animator
 * flags and health fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;
using static Layout;

public class CombatTests
{
    /// <summary>
    /// Builds a bare target named and tagged as given, with the Animator, SpriteRenderer and
    /// collider that the hit and death checks read, and a child "hp" object as its bar (hpAI); hp
    /// defaults to 100, which the later 90 and 0.35 checks start from.
    /// </summary>
    static HealthSystemAI Target(string tag, float hp = 100)
    {
        GameObject g = Obj(tag, tag: tag);
        With<Animator>(g);
        With<SpriteRenderer>(g);
        With<BoxCollider2D>(g);
        return With<HealthSystemAI>(g, h => { h.hp = hp; h.hpAI = Obj("hp", g.transform); });
    }

    /// <summary>
    /// Instantiates a copy of the Layout bullet prefab picked by the flag and sets damage, attack
    /// type and freeze time on the copy, so the prefab itself keeps its values for later shots.
    /// </summary>
    static colideBullet Shot(bool enemy, float damage, colideBullet.typeAttack type = colideBullet.typeAttack.normal, float freeze = 0)
    {
        colideBullet bullet = Object.Instantiate(Bullet(enemy)).GetComponent<colideBullet>();
        bullet.damage = damage;
        bullet.attackType = type;
        bullet.freezTime = freeze;
        return bullet;
    }

    [Fact]
    public void BulletsFlyFallHitAndBurst()
    {
        Reset();
        Stats();
        moving player = Player();
        HealthSystemAI enemy = Target("Enemy"), tree = Target("tree", 60);
        // Each bullet has one role: straight checks speed and freeze, poison (yad) and weaken
        // (damage) check the two attack debuffs, wall checks stopping on scenery, enemyShot hits
        // the tree and the player, bomb bursts and fall checks a falling bullet.
        colideBullet straight = Shot(false, 10, freeze: 2), poison = Shot(false, 5, colideBullet.typeAttack.yad);
        colideBullet weaken = Shot(false, 5, colideBullet.typeAttack.damage), wall = Shot(false, 5), enemyShot = Shot(true, 15, freeze: 1);
        colideBullet bomb = Shot(true, 5), fall = Shot(false, 1);
        // The pieces the bomb bursts into come from this prefab, and subdamage 3 is the damage the
        // burst check later counts them by.
        bomb.fallObject = Bullet(true);
        bomb.subdamage = 3;
        fall.GetComponent<movingBullet>().isFall = true;
        // Starting half a unit below 0, the falling bullet is expected after one frame to rest at
        // y 0, stopped, with its fall flag set.
        fall.transform.position = new Vector3(0, -0.5f);
        // Set before the first Run so the bullet's first update already sees it; the assertion
        // after Run pins the resulting (9, 8).
        straight.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 4);
        Run();
        Assert.Equal(new Vector2(9, 8), straight.GetComponent<Rigidbody2D>().velocity);
        Assert.True(fall.isStop);
        Assert.Equal(0f, fall.transform.position.y);
        Assert.True(fall.GetComponent<Animator>().GetBool("fall"));

        // Hands the game code a target's collider directly, so no physics step is needed for a
        // hit.
        Collider2D Of(Component c) => c.GetComponent<Collider2D>();
        // A 10-damage hit takes the enemy from 100 to 90, freezes it with the 2 s freeze time and
        // stops the bullet with its break flag.
        straight.OnTriggerStay2D(Of(enemy));
        Assert.Equal(90f, enemy.hp);
        Assert.True(enemy.getFreeze());
        Assert.True(straight.isStop && straight.GetComponent<Animator>().GetBool("break"));
        // A second call on the stopped bullet must not deal damage again; hp stays at 90.
        straight.OnTriggerStay2D(Of(enemy));
        Assert.Equal(90f, enemy.hp);
        // The yad type should stop the enemy's attack and the damage type should halve it; both
        // flags are checked together.
        poison.OnTriggerStay2D(Of(enemy));
        weaken.OnTriggerStay2D(Of(enemy));
        Assert.True(enemy.StopAttack() && enemy.halfAttack());
        // The tree's dead flag is expected after one 15-damage enemy shot, although the tree
        // starts with 60 hp.
        enemyShot.OnTriggerStay2D(Of(tree));
        Assert.True(tree.GetComponent<Animator>().GetBool("dead"));
        // A wall-tagged collider stops the bullet and disables its movingBullet.
        wall.OnTriggerStay2D(Of(With<BoxCollider2D>(Obj("wall", tag: "wall"))));
        Assert.True(wall.isStop && !wall.GetComponent<movingBullet>().enabled);
        // A fresh enemy shot replaces the one used on the tree and gets one frame before it hits
        // the player, whose hp goes from 100 to 85 and who ends up frozen.
        enemyShot = Shot(true, 15, freeze: 1);
        Run();
        enemyShot.OnTriggerStay2D(Of(player));
        Assert.Equal(85f, player.hs.hp);
        Assert.True(player.hs.getFreeze());

        // Hitting the player bursts the bomb; one frame later four pieces carrying damage 3 are
        // still in flight.
        bomb.OnTriggerStay2D(Of(player));
        Run();
        Assert.Equal(4, Object.FindObjectsOfType<colideBullet>().Count(b => b.damage == 3f && !b.isStop));
        // Fifty frames are one second; by then the bomb and the stopped straight bullet are
        // destroyed, which Unity's overloaded == reports as equal to null.
        Run(50);
        Assert.True(bomb == null && straight == null);
    }

    [Fact]
    public void DebuffTimersRunDownAndLongerOnesStay()
    {
        Reset();
        HealthSystemAI enemy = Target("Enemy");
        Run();
        // The later 0.5 s freeze must not shorten the 2 s one: after 30 frames (0.6 s) the enemy
        // is still frozen, which only the 2 s freeze explains.
        enemy.freeze(2);
        enemy.freeze(0.5f);
        enemy.StopAttack(3);
        enemy.setNo(1.5f);
        // At 0.6 s all three debuffs are on; 121 more frames bring the total to 151 frames, 3.02
        // s, past both the 2 s freeze and the 3 s attack stop.
        Run(30);
        Assert.True(enemy.getFreeze() && enemy.StopAttack() && enemy.halfAttack());
        Run(121);
        Assert.False(enemy.getFreeze());
        Assert.False(enemy.StopAttack());
    }

    [Fact]
    public void HealthSystemsTakeDamageDieAndSizeTheirBars()
    {
        Reset();
        Stats();
        moving player = Player();
        HealthSystem hs = player.hs;
        // With maxLive 2, running out of hp once leaves live at 1, fires onNoHp once and sets the
        // dead flag; the later 60 hit leaves hp at 100.
        hs.maxLive = 2;
        int deaths = 0;
        hs.onNoHp.AddListener(() => deaths++);
        HealthSystemAI enemy = Target("Enemy");
        GameObject bar = enemy.hpAI;
        HealthSystemAI tree = Target("tree", 60);
        treeSystem look = With<treeSystem>(tree.gameObject, t => t.spriteList = new[] { new Sprite(), new Sprite(), new Sprite() });
        Run();

        // 70 hp left of 100 is checked as a bar x scale of 0.35, half of the 0.7 ratio.
        enemy.damage(30);
        Assert.Equal(0.35f, bar.transform.localScale.x, 4);
        // 80 more damage is lethal: the dead flag is set and the bar object is destroyed.
        enemy.damage(80);
        Assert.True(enemy.GetComponent<Animator>().GetBool("dead"));
        Assert.True(bar == null);
        // 30 damage is half of the tree's 60 hp; after a frame the second of its three sprites is
        // shown.
        tree.damage(30);
        Run();
        Assert.Same(look.spriteList[1], tree.GetComponent<SpriteRenderer>().sprite);

        // 40 damage leaves 60 of 100 hp, checked as a bar 225 wide, which puts a full bar at 375
        // (225 / 0.6).
        hs.damage(40);
        Assert.Equal(225f, hs.hpLive.rect.width, 3);
        hs.damage(60);
        Assert.Equal(1, hs.live);
        Assert.Equal(1, deaths);
        Assert.True(player.GetComponent<Animator>().GetBool("dead"));
        hs.damage(60);
        Assert.Equal(100f, hs.hp);

        // Pausing sets the time scale to 0 and the shared MenuSystem.isPause; restart brings the
        // time scale back to 1.
        hs.changePauseState(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(MenuSystem.isPause);
        // next and restart both land on build index 3 ("levels" in Host's scene list), menu on
        // index 0.
        hs.next();
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        hs.restart();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        hs.menu();
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}

public class EnemyTests
{
    [Fact]
    public void EnemyWandersAttacksAndDiesIntoACoin()
    {
        Reset();
        Stats();
        // The player stands left of the origin; the shot check below expects a negative x
        // velocity.
        moving player = Player(-4, 0);
        GameObject enemy = Object.Instantiate(Enemy("orc", 100, Level()));
        MovingAi ai = enemy.GetComponent<MovingAi>();
        HealthSystemAI hs = enemy.GetComponent<HealthSystemAI>();
        Animator anim = enemy.GetComponent<Animator>();
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        int dead = 0;
        hs.dead.AddListener(() => dead++);
        anim.Play("idle");
        Run();
        // The wander target is random, so only its range is checked: x within ±9 and y within ±4.
        Assert.InRange(ai.posMap.x, -9f, 9f);
        Assert.InRange(ai.posMap.y, -4f, 4f);
        // A fixed target of (3, 2) with setNo active gives a velocity of (1.5, 1.5) and a pure
        // green tint.
        ai.posMap = new Vector3(3, 2);
        hs.setNo(5);
        Run();
        Assert.Equal(new Vector2(1.5f, 1.5f), body.velocity);
        Assert.Equal(new Color(0, 1, 0), enemy.GetComponent<SpriteRenderer>().color);

        // Pausing sets animator speed 0 and zero velocity; the flag is cleared before any further
        // frames.
        MenuSystem.isPause = true;
        Run();
        Assert.Equal(0f, anim.speed);
        Assert.Equal(Vector2.zero, body.velocity);
        MenuSystem.isPause = false;

        // After 180 more frames the kick flag is on; about 3.7 s have passed since setNo(5), so
        // the shot that forcing isShoot produces is made while that debuff is still on and carries
        // damage 2.5.
        Run(180);
        Assert.True(anim.GetBool("kick"));
        ai.GetComponentInChildren<ShootAI>().isShoot = true;
        Run();
        colideBullet shot = Object.FindObjectOfType<colideBullet>();
        Assert.True(shot.AIbullet);
        Assert.Equal(2.5f, shot.damage);
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.x < 0);

        // A maneken-tagged object becomes the enemy's posEnd within two frames.
        Obj("maneken", tag: "maneken").transform.position = new Vector3(4, 4);
        Run(2);
        Assert.Equal(new Vector3(4, 4), ai.posEnd);

        // Kill, the deadkill clip and 102 frames destroy the enemy, fire dead once and leave a
        // coin worth 10.
        hs.Kill();
        anim.Play("deadkill");
        Run(102);
        Assert.True(ai == null);
        Assert.Equal(1, dead);
        Assert.Equal(10, Object.FindObjectOfType<CoinsSystem>().money);
    }
}
