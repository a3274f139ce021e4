using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LocationTests
{
    // The locations screen: a SelectScene over two locations and its card prefab.
    static SelectScene Carousel(int money, int starsOfFirst)
    {
        Host.Reset();
        PlayerPrefs.SetInt("money", money);
        Host.Stats();
        for (int level = 0; level * 2 < starsOfFirst; level++) PlayerPrefs.SetInt("Star:6-" + level, 2);
        GameObject card = EngineHost.Prefab("card");
        card.AddComponent<RectTransform>();
        Host.With<Image>(card);
        Host.With<Button>(card);
        Host.With<Animator>(card);
        buttonControl control = Host.With<buttonControl>(card);
        Host.With<Image>(Host.Obj("picture", card.transform));
        Host.Label("price", card.transform);
        control.background = Host.With<Image>(Host.Obj("background", card.transform));
        control.zamok = Host.Obj("lock", card.transform);
        control.zamokSpr = Host.With<Image>(control.zamok);
        control.nameLocation = Host.Label("name", card.transform);
        control.starText = Host.Label("stars", card.transform);
        SelectScene select = Host.With<SelectScene>(Host.Obj("select"), s =>
        {
            s.countScene = 2;
            s.button = card;
            s.listMenu = Host.Obj("list");
            s.location = new List<Location>
            {
                new Location { nameLocation = "Лес", descLocation = "Тёмный лес", buying = true },
                new Location { nameLocation = "Горы", descLocation = "Холодные горы", money = 500 },
            };
            s.leftButton = Host.With<Button>(Host.Obj("left"));
            s.rightButton = Host.With<Button>(Host.Obj("right"));
            s.startButton = Host.With<Button>(Host.Obj("start"));
            Host.With<Image>(s.startButton.gameObject);
            s.sprStart = new Sprite();
            s.sprBuy = new Sprite();
        });
        EngineHost.RunFrame(Host.Frame);
        return select;
    }

    [Fact]
    public void CarouselCentresCardsBuysAndOpensLocations()
    {
        SelectScene select = Carousel(600, 10);
        Transform list = select.listMenu.transform;
        Assert.Equal(2, list.childCount);
        Assert.Equal("Горы", list.GetChild(1).GetComponent<buttonControl>().nameLocation.text);
        Assert.Equal("Цена:500", list.GetChild(1).GetComponentsInChildren<Text>()[0].text);
        Assert.Equal("0", list.GetChild(1).GetComponent<buttonControl>().starText.text);

        select.Move(false);
        Assert.Equal(1, select.idlevel);
        Assert.Equal(0f, list.GetChild(1).GetComponent<RectTransform>().anchoredPosition.x, 3);
        Assert.True(select.startButton.interactable);
        Assert.Same(select.sprBuy, select.startButton.GetComponent<Image>().sprite);

        select.useButton();
        Assert.Equal(100, statsSystem.Inst.money);
        Assert.Equal("True", PlayerPrefs.GetString("buying1"));
        Assert.True(list.GetChild(1).GetComponent<Animator>().GetBool("break"));

        Host.Click(list.GetChild(0).gameObject);
        Assert.Equal(0, select.idlevel);
        select.Move(false);
        select.useButton();
        Assert.Equal(7, statsSystem.Inst.currentScene);
        Assert.Equal("Холодные горы", PlayerPrefs.GetString("descLocation"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        select.MainMen();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LocationCannotBeBoughtWithoutStarsOrMoney()
    {
        SelectScene select = Carousel(600, 4);
        select.Move(false);
        Assert.Equal("6", select.listMenu.transform.GetChild(1).GetComponent<buttonControl>().starText.text);
        Assert.False(select.startButton.interactable);

        select = Carousel(499, 10);
        select.Move(false);
        Assert.False(select.startButton.interactable);
    }

    [Fact]
    public void LevelListLocksUnlocksNumbersPagesAndLoads()
    {
        Host.Reset();
        Host.Stats().currentScene = 6;
        PlayerPrefs.SetInt("activeLevel60", 2);
        PlayerPrefs.SetInt("Star:6-0", 2);
        GameObject list = Host.Obj("levels");
        scrollLevel scroll = Host.With<scrollLevel>(list);
        var star = new Star { on = new Sprite(), off = new Sprite() };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Host.Obj("level", list.transform);
            button.AddComponent<RectTransform>().anchoredPosition = new Vector2(400 * i, 0);
            Host.With<Image>(button);
            Host.With<Button>(button);
            Host.With<LoadLevel>(button, l => l.Scrolllevel = scroll);
            GameObject lockImage = Host.Obj("lock", button.transform);
            Host.With<Image>(lockImage);
            Host.With<Animator>(lockImage);
            Host.Label("number", button.transform);
            GameObject stars = Host.Obj("stars", button.transform);
            Host.With<StarSystem>(stars, s => s.star = new[] { star, star, star });
            for (int j = 0; j < 4; j++) Host.With<Image>(Host.Obj("star", stars.transform));
        }
        EngineHost.RunFrame(Host.Frame);

        Button[] buttons = list.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.True(buttons[1].interactable);
        Assert.True(buttons[1].GetComponentInChildren<Animator>().GetBool("break"));
        Assert.Equal(1, PlayerPrefs.GetInt("activeLevel60"));
        Assert.False(buttons[2].interactable);
        Image[] stars0 = buttons[0].GetComponentInChildren<StarSystem>().GetComponentsInChildren<Image>();
        Assert.Equal(new[] { false, true, true, false }, stars0.Select(i => i.sprite == star.on));

        scroll.Move(false);
        Assert.Equal(-240f, scroll.rectList[0].anchoredPosition.x);
        scroll.Move(true);
        scroll.Move(true);
        Assert.Equal(0f, scroll.rectList[0].anchoredPosition.x);

        Host.Click(buttons[1].gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        scroll.surVail();
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, PlayerPrefs.GetInt("isSuravil"));
    }

    [Fact]
    public void LevelShowsItsStars()
    {
        Host.Reset();
        SceneManager.LoadScene(6);
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("Star:6-1", 2);
        GameObject[] stars = { Host.Obj("star"), Host.Obj("star"), Host.Obj("star") };
        foreach (GameObject star in stars) star.SetActive(false);
        Host.With<SelectHP>(Host.Obj("stars"), s => s.star = stars);
        EngineHost.RunFrame(Host.Frame);
        Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));
    }

    [Fact]
    public void PreloadLoadsTheLocationAfterASecondAndDropsEmpty()
    {
        Host.Reset((5, () => { Host.With<PRELOAD>(Host.Obj("preload")); }),
            (6, () => { Host.With<LoadDesc>(Host.Label("desc").gameObject); }));
        Host.Stats().currentScene = 6;
        PlayerPrefs.SetString("descLocation", "Тёмный лес");
        SceneManager.LoadScene(5);
        EngineHost.RunFrames(45, Host.Frame);
        Assert.Null(GameObject.Find("desc"));
        EngineHost.RunFrames(10, Host.Frame);
        Assert.Equal("location1", SceneManager.GetActiveScene().name);
        Assert.Null(Object.FindObjectOfType<PRELOAD>());
        Assert.Equal("Тёмный лес", GameObject.Find("desc").GetComponent<Text>().text);

        PlayerPrefs.DeleteAll();
        Text fallback = Host.Label();
        Host.With<LoadDesc>(fallback.gameObject);
        EngineHost.RunFrame(Host.Frame);
        Assert.Equal("Читерство чувствую я ", fallback.text);
    }
}
