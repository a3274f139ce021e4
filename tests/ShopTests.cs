using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static BulletScript Item(ShopSystem shop, GameObject panel, int id, bool isBullet)
    {
        GameObject card = Host.Obj("item", panel.transform);
        Host.With<Image>(card);
        Host.With<Button>(card);
        Host.With<Image>(Host.Obj("icon", card.transform), i => i.sprite = new Sprite());
        return Host.With<BulletScript>(card, b =>
        {
            b.idBullet = id;
            b.isBullet = isBullet;
            b.shops = shop;
            b.leftPanel = GameObject.Find("left panel");
            b.selectButton = Host.Obj("marker", card.transform);
            b.zamok = Host.Obj("lock", card.transform);
        });
    }

    [Fact]
    public void ShopShowsBuysAndSelectsItems()
    {
        Host.Reset();
        PlayerPrefs.SetInt("money", 200);
        Host.Stats();
        GameObject left = Host.Obj("left panel");
        Host.With<Image>(left);
        Host.With<Image>(Host.Obj("picture", left.transform));
        ShopSystem shop = Host.With<ShopSystem>(Host.Obj("shop"), s =>
        {
            s.buyButton = Host.Obj("buy");
            Host.With<Button>(s.buyButton);
            s.selectButton = Host.Obj("select");
            s.panelBuy = Host.Obj("panel");
            s.color = new Color(1, 0, 0);
            s.buttonList = new[] { new Tab(), new Tab() };
            foreach (Tab tab in s.buttonList)
            {
                tab.name = Host.Label("tab");
                tab.panel = Host.Obj("items");
                tab.money = Host.Label("price");
                tab.desc = Host.Label("desc");
            }
        });
        BulletScript fire = Item(shop, shop.buttonList[0].panel, 1, true);
        BulletScript ice = Item(shop, shop.buttonList[0].panel, 2, true);
        BulletScript knight = Item(shop, shop.buttonList[1].panel, 1, false);
        EngineHost.RunFrame(Host.Frame);

        Assert.False(shop.buttonList[1].panel.activeSelf);
        Assert.Equal(shop.color, shop.buttonList[0].name.color);
        Assert.False(ice.GetComponent<Button>().interactable);
        Assert.True(ice.zamok.activeSelf);

        fire.bulletSelect();
        Assert.Equal("Жжёт врагов\n\nУрон:20", shop.buttonList[0].desc.text);
        Assert.Equal("150", shop.buttonList[0].money.text);
        Assert.Same(fire.sprite, left.GetComponentsInChildren<Image>()[1].sprite);
        Assert.True(shop.buyButton.activeSelf && shop.buyButton.GetComponent<Button>().interactable);

        shop.buybullet();
        Assert.Equal(50, statsSystem.Inst.money);
        Assert.Equal(1, PlayerPrefs.GetInt("buy-bullet-1"));
        Assert.True(shop.selectButton.activeSelf);
        shop.selBullet();
        Assert.Equal(1, PlayerPrefs.GetInt("selectBullet"));
        Assert.True(fire.selectButton.activeSelf);

        shop.changeCol(1);
        Assert.True(shop.buttonList[1].panel.activeSelf);
        Assert.False(shop.buttonList[0].panel.activeSelf);
        EngineHost.RunFrame(Host.Frame);
        knight.bulletSelect();
        Assert.Equal("Рыцарь в доспехах\n\nЗдоровье:150", shop.buttonList[0].desc.text);
        Assert.False(shop.buyButton.GetComponent<Button>().interactable);
        shop.selBullet();
        Assert.Equal(1, PlayerPrefs.GetInt("selectHero"));
        Assert.True(knight.selectButton.activeSelf);
        Assert.False(fire.selectButton.activeSelf);
    }
}
