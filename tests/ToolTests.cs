/*
 * Covers small gameplay tools: cheat tap sequences, the SpecialForce builder with its cooldown,
 * the arsenal that equips shells and places towers, and several single-purpose behaviours. Cheat
 * builds stats, a player and a hidden message. Arsenal builds two shells with ammo 5 and 7, a
 * tower priced at 300, three slot buttons and a hidden cursor. Slot builds a tagged slot with an
 * icon and an ammo label. Run advances frames so Start methods and timers take effect before the
 * asserts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class ToolTests
{
    static cheatCode Cheat()
    {
        Reset();
        Stats();
        Player();
        fadeText message = With<fadeText>(Label("message").gameObject);
        // The message starts inactive so the test can see the cheat switch it on, then off again.
        message.gameObject.SetActive(false);
        cheatCode cheat = With<cheatCode>(Obj("cheat"), c => c.text = message);
        Run();
        return cheat;
    }

    [Fact]
    public void CheatsAddMoneyAndKillerMode()
    {
        cheatCode cheat = Cheat();
        // Taps 0, 1, 2 in order complete the money code and add 50000.
        foreach (int tap in new[] { 0, 1, 2 }) cheat.cheatEnter(tap);
        Assert.Equal(50000, statsSystem.Inst.money);
        Assert.True(cheat.text.gameObject.activeSelf);
        Assert.Equal("Добавлены деньги", cheat.text.GetComponent<Text>().text);
        // After 51 more frames the message must have hidden itself.
        Run(51);
        Assert.False(cheat.text.gameObject.activeSelf);

        // The level code must give the player 100000 hp and the current bullet 100000 damage with
        // a released value of 0.01.
        foreach (int tap in new[] { 0, 1, 2 }) cheat.cheatEnterLevel(tap);
        Assert.Equal(100000f, HealthSystem.Instance.hp);
        Assert.Equal(100000, Shoot.Instance.bullet.bulletDesc.damage);
        Assert.Equal(0.01f, Shoot.Instance.bullet.bulletDesc.released);
    }

    [Theory]
    [InlineData(new[] { 0, 2, 1, 2 }, 0)]
    [InlineData(new[] { 0, 1, 0, 1, 2 }, 50000)]
    public void CheatTapsMustComeInOrder(int[] taps, int money)
    {
        cheatCode cheat = Cheat();
        foreach (int tap in taps) cheat.cheatEnter(tap);
        Assert.Equal(money, statsSystem.Inst.money);
    }

    [Fact]
    public void SpecialForceBuildsBesideThePlayerThenWaits()
    {
        Reset();
        GameObject player = Obj("player", x: 3, y: 1);
        // The second click must not build again, since Single expects exactly one clone.
        SpecialForce force = With<SpecialForce>(Obj("force"), f => { f.player = player; f.listBulid = new[] { EngineHost.Prefab("tower") }; f.maxTime = 1; });
        Button button = With<Button>(force.gameObject);
        Run();
        force.clickMouse();
        force.clickMouse();
        Transform tower = Object.FindObjectsOfType<Transform>().Single(t => t.name == "tower(Clone)");
        // The tower lands two units right of the player, going from (3,1) to (5,1), with no
        // parent.
        Assert.Equal(new Vector3(5, 1), tower.position);
        Assert.Null(tower.parent);
        Assert.False(button.interactable);
        // After 52 frames the button must be interactable again.
        Run(52);
        Assert.True(button.interactable);
    }

    static renderSpace Arsenal(int money)
    {
        Reset();
        PlayerPrefs.SetInt("money", money);
        Stats();
        Player();
        With<Camera>(Obj("camera", tag: "MainCamera"));
        GameObject Item(int ammo) => With<Bullet>(Obj("shell"), b => { b.bullet = Bullet(); b.ammo = ammo; }).gameObject;
        GameObject tower = EngineHost.Prefab("tower");
        With<SpriteRenderer>(tower, s => s.sprite = new Sprite());
        // The tower carries its price in its own statsSystem; placing it later takes 300 from 500,
        // leaving 200.
        With<statsSystem>(tower).setMoney(300);
        renderSpace space = With<renderSpace>(Obj("arsenal", Obj("panel").transform), r =>
        {
            r.listBuulet = new List<GameObject> { Item(5), Item(7) };
            r.listBulid = new List<GameObject> { tower };
            r.listButton2 = new List<GameObject> { Obj("slot button"), Obj("slot button"), Obj("slot button") };
            r.mouseICON = Obj("cursor");
            With<Image>(r.mouseICON);
            r.stats = statsSystem.Inst;
            r.shopName = Label("title");
        });
        // The cursor starts hidden so the test can see equipping show it.
        space.mouseICON.SetActive(false);
        return space;
    }

    static GameObject Slot(string tag)
    {
        GameObject slot = Obj("slot", tag: tag, x: 2, y: -1);
        With<Image>(slot);
        With<Image>(Obj("icon", slot.transform));
        With<CudeEvil>(Label("ammo", slot.transform).gameObject);
        return slot;
    }

    [Fact]
    public void ArsenalEquipsShellsAndBuildings()
    {
        renderSpace space = Arsenal(500);
        GameObject slot = Slot("slot"), treeSlot = Slot("treeslot");
        MyButtonScriptLocation drop = With<MyButtonScriptLocation>(Obj("drop", space.transform));
        Run();
        // Type 1 lists the single building, so only the first slot button shows; type 0 shows both
        // shell buttons.
        space.setType(1);
        Assert.Equal("сооружения", space.shopName.text);
        Assert.Equal(new[] { true, false, false }, space.listButton2.Select(b => b.activeSelf));
        space.setType(0);
        Assert.Equal("Снаряды", space.shopName.text);
        Assert.True(space.listButton2[1].activeSelf);

        space.clickSlot(1);
        space.equip();
        Sprite shell = space.listBuulet[1].GetComponent<Bullet>().bullet.GetComponent<SpriteRenderer>().sprite;
        Assert.Same(shell, space.mouseICON.GetComponent<Image>().sprite);
        Assert.True(space.mouseICON.activeSelf);
        // A drag ending on the slot's icon child must put the shell's sprite and ammo 7 in the
        // slot, hand it to Shoot and hide the cursor.
        drop.OnEndDrag(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = slot.transform.GetChild(0).gameObject } });
        Run();
        Assert.Same(shell, slot.GetComponentsInChildren<Image>()[1].sprite);
        Assert.Equal("7", slot.GetComponentInChildren<Text>().text);
        Assert.Same(space.listBuulet[1].GetComponent<Bullet>(), Shoot.Instance.bullet);
        Assert.False(space.mouseICON.activeSelf);
        // A drag ending over nothing must not throw.
        drop.OnEndDrag(new PointerEventData());

        space.setType(1);
        space.clickSlot(0);
        space.equip();
        // Equipping a building hides the arsenal's parent panel while a place is picked.
        Assert.False(space.transform.parent.gameObject.activeSelf);
        Input.mousePosition = new Vector3(700, 500);
        // Clicking a treeslot places the tower at the mouse's world position and charges its
        // price.
        With<renderSpaceContinue>(Obj("continue"), r => r.backSpace = space).clickGO(treeSlot);
        Assert.Equal(200, statsSystem.Inst.money);
        Transform tower = Object.FindObjectsOfType<Transform>().Single(t => t.name == "tower(Clone)");
        Assert.Equal((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), (Vector2)tower.position);
        Assert.Null(tower.parent);
    }

    [Fact]
    public void ArsenalIgnoresAnEmptySlotAndABuildingItCannotPay()
    {
        renderSpace space = Arsenal(200);
        GameObject slot = Slot("slot");
        Run();
        Bullet before = Shoot.Instance.bullet;
        // Clicks on an empty slot or on the arsenal itself must leave the bullet and the ammo
        // label unchanged.
        space.clickGO(slot);
        space.clickGO(space.gameObject);
        Run();
        Assert.Same(before, Shoot.Instance.bullet);
        Assert.Equal("", slot.GetComponentInChildren<Text>().text);
        // With 200 the 300 tower cannot be paid, so equip keeps the cursor hidden.
        space.setType(1);
        space.clickSlot(0);
        space.equip();
        Assert.False(space.mouseICON.activeSelf);
    }
}

public class BehaviourTests
{
    [Fact]
    public void SmallBehavioursBlinkShowFollowAndCentre()
    {
        Reset();
        // After 75 frames the sprite alpha must be below 1, and after 26 more the blink object
        // must be destroyed.
        autoDestoryThis blink = With<autoDestoryThis>(Obj("blink"), b => { b.morg = 1; b.seconds = 2; });
        SpriteRenderer look = With<SpriteRenderer>(blink.gameObject);
        GameObject later = Obj("later");
        Image image = With<Image>(later, i => i.enabled = false);
        With<Button>(later, b => b.enabled = false);
        // With time 1 the disabled Image and Button must be enabled again after the wait.
        With<ComponentEnableTime>(later, c => c.time = 1);
        GameObject target = Obj("target"), follower = Obj("follower");
        target.SetActive(false);
        follower.SetActive(false);
        // Activating the follower must also activate its target.
        With<EnabledForEnabled>(follower, e => e.ActiveObject = target);
        follower.SetActive(true);
        Assert.True(target.activeSelf);
        GameObject camera = Obj("camera", tag: "MainCamera");
        With<Camera>(camera);
        // The camera must move to the background's x and y, at z -2.
        With<AutoCamera>(camera, a => a.fon = Obj("background", x: 3, y: 2));
        Run(75);
        Assert.True(look.color.a < 1);
        Assert.True(image.enabled && later.GetComponent<Button>().enabled);
        Assert.Equal(new Vector3(3, 2, -2), camera.transform.position);
        Assert.Equal(1280, Screen.width);
        Run(26);
        Assert.True(blink == null);

        skipTime skip = With<skipTime>(Obj("skip"));
        // changeWC must store the wave controller and set buy, and skip must clear buy.
        skip.changeWC(With<WaveController>(Obj("wave")).gameObject);
        Assert.True(skip.buy && skip.wc != null);
        skip.skip();
        Assert.False(skip.buy);

        Animator anim = With<Animator>(Obj("animated"));
        // State machine behaviours are called directly: Test writes its value to kick, and
        // DestoryObject must leave the animator destroyed on state exit.
        new Test { value = true }.OnStateEnter(anim, anim.GetCurrentAnimatorStateInfo(0), 0);
        Assert.True(anim.GetBool("kick"));
        new DestoryObject().OnStateExit(anim, anim.GetCurrentAnimatorStateInfo(0), 0);
        Assert.True(anim == null);
    }
}
