/*
 * Runs the shop screen end to end with two hand-built tabs, the first holding two bullet cards and
 * the second one hero card. The test selects, buys and marks items and switches tabs. Item builds
 * one card with an icon, selection marker and lock and wires it to the shop and the left preview
 * panel. Money is seeded at 200 before stats start so prices can be checked against it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class ShopTests
{
    static BulletScript Item(ShopSystem shop, GameObject panel, int id, bool isBullet)
    {
        GameObject card = Obj("item", panel.transform);
        With<Image>(card);
        With<Button>(card);
        With<Image>(Obj("icon", card.transform), i => i.sprite = new Sprite());
        return With<BulletScript>(card, b =>
        {
            b.idBullet = id;
            b.isBullet = isBullet;
            b.shops = shop;
            // GameObject.Find only sees active objects by name, so the left panel must exist
            // before any card is built.
            b.leftPanel = GameObject.Find("left panel");
            b.selectButton = Obj("marker", card.transform);
            b.zamok = Obj("lock", card.transform);
        });
    }

    [Fact]
    public void ShopShowsBuysAndSelectsItems()
    {
        Reset();
        PlayerPrefs.SetInt("money", 200);
        Stats();
        GameObject left = Obj("left panel");
        With<Image>(left);
        With<Image>(Obj("picture", left.transform));
        ShopSystem shop = With<ShopSystem>(Obj("shop"), s =>
        {
            s.buyButton = Obj("buy");
            With<Button>(s.buyButton);
            s.selectButton = Obj("select");
            s.panelBuy = Obj("panel");
            s.color = new Color(1, 0, 0);
            // Tab 0 holds bullets and tab 1 heroes; each tab gets its own name, price and
            // description labels.
            s.buttonList = new[] { new Tab(), new Tab() };
            foreach (Tab tab in s.buttonList)
            {
                tab.name = Label("tab");
                tab.panel = Obj("items");
                tab.money = Label("price");
                tab.desc = Label("desc");
            }
        });
        BulletScript fire = Item(shop, shop.buttonList[0].panel, 1, true);
        BulletScript ice = Item(shop, shop.buttonList[0].panel, 2, true);
        BulletScript knight = Item(shop, shop.buttonList[1].panel, 1, false);
        Run();

        // After start only the first tab is shown and tinted with the shop colour, and ice (id 2)
        // is locked and not clickable.
        Assert.False(shop.buttonList[1].panel.activeSelf);
        Assert.Equal(shop.color, shop.buttonList[0].name.color);
        Assert.False(ice.GetComponent<Button>().interactable);
        Assert.True(ice.zamok.activeSelf);

        fire.bulletSelect();
        // Selecting fire fills in its damage of 20 and price 150 and copies its sprite into the
        // preview. The buy button is enabled since 200 covers 150.
        Assert.Equal("Жжёт врагов\n\nУрон:20", shop.buttonList[0].desc.text);
        Assert.Equal("150", shop.buttonList[0].money.text);
        Assert.Same(fire.sprite, left.GetComponentsInChildren<Image>()[1].sprite);
        Assert.True(shop.buyButton.activeSelf && shop.buyButton.GetComponent<Button>().interactable);

        // Buying leaves 200 - 150 = 50, records buy-bullet-1 and reveals the select button.
        shop.buybullet();
        Assert.Equal(50, statsSystem.Inst.money);
        Assert.Equal(1, PlayerPrefs.GetInt("buy-bullet-1"));
        Assert.True(shop.selectButton.activeSelf);
        shop.selBullet();
        Assert.Equal(1, PlayerPrefs.GetInt("selectBullet"));
        Assert.True(fire.selectButton.activeSelf);

        // Switching tabs swaps panel visibility, and Run lets the hero cards refresh before one is
        // selected.
        shop.changeCol(1);
        Assert.True(shop.buttonList[1].panel.activeSelf);
        Assert.False(shop.buttonList[0].panel.activeSelf);
        Run();
        knight.bulletSelect();
        // Hero text still goes to the first tab's label and buy stays disabled. Selecting stores
        // hero 1 and moves the marker off fire.
        Assert.Equal("Рыцарь в доспехах\n\nЗдоровье:150", shop.buttonList[0].desc.text);
        Assert.False(shop.buyButton.GetComponent<Button>().interactable);
        shop.selBullet();
        Assert.Equal(1, PlayerPrefs.GetInt("selectHero"));
        Assert.True(knight.selectButton.activeSelf);
        Assert.False(fire.selectButton.activeSelf);
    }
}
