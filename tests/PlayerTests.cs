/*
 * Drives the player through the on-screen joystick, direct drag input, firing with reload and
 * revive, and the skin selector. Ready resets the world and places a player at (-2, 1) after one
 * frame; tests read movement from its Rigidbody2D and state from Animator flags.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class PlayerTests
{
    static moving Ready()
    {
        Reset();
        Stats();
        moving player = Player(-2, 1);
        Run();
        return player;
    }

    [Fact]
    public void JoystickDragWalksThePlayerAndSnapsBack()
    {
        // The pad rests at (150, 150) and the stick is its child, wired to the player through
        // dragMouse.
        moving player = Ready();
        GameObject pad = Obj("joystick");
        pad.AddComponent<RectTransform>().position = new Vector3(150, 150);
        GameObject stick = Obj("stick", pad.transform);
        stick.AddComponent<RectTransform>();
        With<Image>(stick);
        dragMouse drag = With<dragMouse>(stick, d => d.movin = player);
        PlatformBasedDrag platform = With<PlatformBasedDrag>(pad, p => p.dm = drag);
        Run();

        // Pressing at (200, 200) moves the pad there.
        platform.OnPointerDown(new PointerEventData { position = new Vector2(200, 200) });
        Assert.Equal(new Vector3(200, 200), pad.transform.position);
        // A 300-unit drag to the right moves the stick only 192, so its travel is limited.
        platform.OnDrag(new PointerEventData { position = new Vector2(500, 200) });
        Assert.Equal(new Vector2(192, 0), stick.GetComponent<RectTransform>().anchoredPosition);
        // A sideways drag gives speed 4.5, the walking flag and the step sound.
        Run(2);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(4.5f, 0), body.velocity);
        Assert.True(player.GetComponent<Animator>().GetBool("walking"));
        Assert.True(player.src.isPlaying);
        Assert.True(player.transform.position.x > -2);

        // Release returns pad and stick to rest, and the player stops within two frames.
        platform.OnPointerUp(new PointerEventData());
        Assert.Equal(new Vector3(150, 150), pad.transform.position);
        Assert.Equal(Vector2.zero, stick.GetComponent<RectTransform>().anchoredPosition);
        Run(2);
        Assert.Equal(Vector2.zero, body.velocity);

        // With isWalkedTo set, the velocity field drives the body directly.
        player.isWalkedTo = true;
        player.velocity = new Vector2(0, 2);
        Run();
        Assert.Equal(new Vector2(0, 2), body.velocity);

        GameObject camera = Obj("camera", tag: "MainCamera");
        With<Camera>(camera);
        GameObject cursor = Obj("cursor");
        cursor.AddComponent<RectTransform>();
        With<updateMOUSE>(cursor);
        // The cursor's expected position is written as the arithmetic it must match for a mouse at
        // (512, 384).
        Input.mousePosition = new Vector3(512, 384);
        Run();
        Vector2 at = cursor.GetComponent<RectTransform>().anchoredPosition;
        Assert.Equal(1280 / 1.2f / 2 - 64, at.x, 2);
        Assert.Equal(800 / 1.2f / 2 - 64, at.y, 2);
    }

    [Fact]
    public void DragHasADeadZoneAndStopsWhilePausedDeadOrFrozen()
    {
        moving player = Ready();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // The small axis is dropped: (0.15, -0.5) moves straight down and (0.25, 0.15) straight
        // right, each at 4.5.
        player.onDragTrue(new Vector3(0.15f, -0.5f));
        Assert.Equal(new Vector2(0, -4.5f), body.velocity);
        player.onDragTrue(new Vector3(0.25f, 0.15f));
        Assert.Equal(new Vector2(4.5f, 0), body.velocity);

        // Pause, freeze and the dead flag each block a drag alone; clearing the previous one first
        // keeps them apart, and velocity must still be zero at the end.
        body.velocity = Vector2.zero;
        MenuSystem.isPause = true;
        player.onDragTrue(Vector3.right);
        MenuSystem.isPause = false;
        player.hs.freeze(1);
        player.onDragTrue(Vector3.right);
        player.hs.freeze(0);
        player.GetComponent<Animator>().SetBool("dead", true);
        player.onDragTrue(Vector3.right);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void FireKicksTheSelectedBulletHonouringReloadAndRevivesAfterDeath()
    {
        Reset();
        Stats();
        // Bullet 1 is selected and given the "there" type, so one Fire spawns three 20-damage
        // bullets moving at (20, 0), starting at the player's y of 1.
        PlayerPrefs.SetInt("selectBullet", 1);
        moving player = Player(-2, 1);
        Shoot shoot = player.GetComponentInChildren<Shoot>();
        shoot.bulletPrefarbs[1].GetComponent<colideBullet>().attackType = colideBullet.typeAttack.there;
        Run();

        shoot.Fire();
        Run();
        colideBullet[] bullets = Object.FindObjectsOfType<colideBullet>();
        Assert.Equal(3, bullets.Length);
        Assert.All(bullets, b => Assert.Equal(20f, b.damage));
        Assert.Equal(new Vector2(20, 0), bullets[0].GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1f, bullets[0].GetComponent<movingBullet>().startY);
        Assert.Same(shoot.spriteList[1], shoot.animButton.sprite);

        // A second Fire right after is held back by the reload; the count stays at 3.
        shoot.Fire();
        Run();
        Assert.Equal(3, Object.FindObjectsOfType<colideBullet>().Length);

        // After 40 frames the reload is over; with setNo active the new bullet's damage is 10,
        // half of 20.
        Run(40);
        shoot.hs.setNo(5);
        shoot.Fire();
        Run();
        Assert.Equal(10f, Object.FindObjectsOfType<colideBullet>().Last().damage);

        // After dying and 200 frames (4 s) in deadkill the dead flag is cleared again.
        Animator anim = player.GetComponent<Animator>();
        anim.SetBool("dead", true);
        anim.Play("deadkill");
        Run(200);
        Assert.False(anim.GetBool("dead"));
    }

    [Fact]
    public void SkinSelectorAppliesTheSelectedHero()
    {
        Reset();
        Stats();
        // selectHero 1 picks the second sprite and animator, and this hero starts with 150 hp and
        // 150 armor.
        PlayerPrefs.SetInt("selectHero", 1);
        moving player = Player();
        SkinSelector skin = With<SkinSelector>(player.gameObject, s =>
        {
            s.heroesSprite = new[] { new Sprite(), new Sprite() };
            s.heroesAnim = new[] { new RuntimeAnimatorController(), new RuntimeAnimatorController() };
        });
        Run();
        Assert.Same(skin.heroesSprite[1], player.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(skin.heroesAnim[1], player.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Equal(150f, HealthSystem.Instance.hp);
        Assert.Equal(150f, HealthSystem.Instance.maxHPArmor);
    }
}
