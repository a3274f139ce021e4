/*
 * Checks the location carousel, the level list with its locks, stars and paging, and the preload
 * path into a location. Carousel builds a SelectScene over a free location and a 500-coin one from
 * a card prefab; some checks find card children by order, so the price label must stay the card's
 * first Text. The level-list and preload tests build their own objects inline and drive them
 * through the same PlayerPrefs keys the game saves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class LocationTests
{
    // The locations screen: a SelectScene over two locations and its card prefab.
    static SelectScene Carousel(int money, int starsOfFirst)
    {
        // Reset clears prefs, so money and stars are saved fresh before Stats loads them.
        Reset();
        PlayerPrefs.SetInt("money", money);
        Stats();
        // Saves 2 stars per level while level × 2 stays below the count: 10 gives levels 0 to 4,
        // 10 stars; 4 gives levels 0 and 1.
        for (int level = 0; level * 2 < starsOfFirst; level++) PlayerPrefs.SetInt("Star:6-" + level, 2);
        // The carousel copies this card once per location into listMenu.
        GameObject card = EngineHost.Prefab("card");
        card.AddComponent<RectTransform>();
        With<Image>(card);
        With<Button>(card);
        With<Animator>(card);
        buttonControl control = With<buttonControl>(card);
        With<Image>(Obj("picture", card.transform));
        Label("price", card.transform);
        // These references point at the card's children that the carousel fills in for each
        // location.
        control.background = With<Image>(Obj("background", card.transform));
        control.zamok = Obj("lock", card.transform);
        control.zamokSpr = With<Image>(control.zamok);
        control.nameLocation = Label("name", card.transform);
        control.starText = Label("stars", card.transform);
        SelectScene select = With<SelectScene>(Obj("select"), s =>
        {
            s.countScene = 2;
            s.button = card;
            s.listMenu = Obj("list");
            s.location = new List<Location>
            {
                new Location { nameLocation = "Лес", descLocation = "Тёмный лес", buying = true },
                new Location { nameLocation = "Горы", descLocation = "Холодные горы", money = 500 },
            };
            s.leftButton = With<Button>(Obj("left"));
            s.rightButton = With<Button>(Obj("right"));
            s.startButton = With<Button>(Obj("start"));
            With<Image>(s.startButton.gameObject);
            s.sprStart = new Sprite();
            s.sprBuy = new Sprite();
        });
        Run();
        return select;
    }

    [Fact]
    public void CarouselCentresCardsBuysAndOpensLocations()
    {
        // With 10 saved stars the second card shows 0 still needed; with 4 it shows 6, which fits
        // 10 being required.
        SelectScene select = Carousel(600, 10);
        Transform list = select.listMenu.transform;
        Assert.Equal(2, list.childCount);
        Assert.Equal("Горы", list.GetChild(1).GetComponent<buttonControl>().nameLocation.text);
        Assert.Equal("Цена:500", list.GetChild(1).GetComponentsInChildren<Text>()[0].text);
        Assert.Equal("0", list.GetChild(1).GetComponent<buttonControl>().starText.text);

        // Moving right selects index 1 and centres its card at x 0; start is usable and shows the
        // buy sprite because the location is not yet bought.
        select.Move(false);
        Assert.Equal(1, select.idlevel);
        Assert.Equal(0f, list.GetChild(1).GetComponent<RectTransform>().anchoredPosition.x, 3);
        Assert.True(select.startButton.interactable);
        Assert.Same(select.sprBuy, select.startButton.GetComponent<Image>().sprite);

        // Buying spends 500 of 600, saves buying1 as "True" and sets break on the card.
        select.useButton();
        Assert.Equal(100, statsSystem.Inst.money);
        Assert.Equal("True", PlayerPrefs.GetString("buying1"));
        Assert.True(list.GetChild(1).GetComponent<Animator>().GetBool("break"));

        // Clicking the first card selects it; the click goes through the card's Button.
        Click(list.GetChild(0).gameObject);
        Assert.Equal(0, select.idlevel);
        // Starting the bought location sets currentScene 7 ("location2"), stores its description
        // and loads index 3 ("levels").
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
        // 4 stars leave 6 missing, so start is disabled despite the money.
        SelectScene select = Carousel(600, 4);
        select.Move(false);
        Assert.Equal("6", select.listMenu.transform.GetChild(1).GetComponent<buttonControl>().starText.text);
        Assert.False(select.startButton.interactable);

        // Enough stars but 499 money, one short of 500, keeps start disabled.
        select = Carousel(499, 10);
        select.Move(false);
        Assert.False(select.startButton.interactable);
    }

    [Fact]
    public void LevelListLocksUnlocksNumbersPagesAndLoads()
    {
        Reset();
        // currentScene 6 with activeLevel60 at 2 and 2 stars on level 0; after a frame the key
        // reads 1, button 2 is open and plays break, and button 3 stays locked.
        Stats().currentScene = 6;
        PlayerPrefs.SetInt("activeLevel60", 2);
        PlayerPrefs.SetInt("Star:6-0", 2);
        GameObject list = Obj("levels");
        scrollLevel scroll = With<scrollLevel>(list);
        var star = new Star { on = new Sprite(), off = new Sprite() };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Obj("level", list.transform);
            // Buttons sit 400 apart on x; the paging checks measure the first one.
            button.AddComponent<RectTransform>().anchoredPosition = new Vector2(400 * i, 0);
            With<Image>(button);
            With<Button>(button);
            With<LoadLevel>(button, l => l.Scrolllevel = scroll);
            GameObject lockImage = Obj("lock", button.transform);
            With<Image>(lockImage);
            With<Animator>(lockImage);
            Label("number", button.transform);
            GameObject stars = Obj("stars", button.transform);
            With<StarSystem>(stars, s => s.star = new[] { star, star, star });
            // Four star images per button; level 0's two stars show as the on sprite on the second
            // and third.
            for (int j = 0; j < 4; j++) With<Image>(Obj("star", stars.transform));
        }
        Run();

        Button[] buttons = list.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.True(buttons[1].interactable);
        Assert.True(buttons[1].GetComponentInChildren<Animator>().GetBool("break"));
        Assert.Equal(1, PlayerPrefs.GetInt("activeLevel60"));
        Assert.False(buttons[2].interactable);
        Image[] stars0 = buttons[0].GetComponentInChildren<StarSystem>().GetComponentsInChildren<Image>();
        Assert.Equal(new[] { false, true, true, false }, stars0.Select(i => i.sprite == star.on));

        // One step left moves the first button to -240.
        scroll.Move(false);
        Assert.Equal(-240f, scroll.rectList[0].anchoredPosition.x);
        // Two steps right from -240 end at 0, not 240, so paging stops at the start.
        scroll.Move(true);
        scroll.Move(true);
        Assert.Equal(0f, scroll.rectList[0].anchoredPosition.x);

        // Clicking the second level saves level 1 and loads index 5 ("empty").
        Click(buttons[1].gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        // surVail saves level 0 and sets isSuravil to 1.
        scroll.surVail();
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, PlayerPrefs.GetInt("isSuravil"));
    }

    [Fact]
    public void PreloadLoadsTheLocationWithItsDescriptionAndStars()
    {
        // Scene 5 gets a PRELOAD object and scene 6 a LoadDesc label, laid out when each is
        // loaded.
        Reset((5, () => { With<PRELOAD>(Obj("preload")); }),
            (6, () => { With<LoadDesc>(Label("desc").gameObject); }));
        Stats().currentScene = 6;
        PlayerPrefs.SetString("descLocation", "Тёмный лес");
        SceneManager.LoadScene(5);
        // At 45 frames (0.9 s) the location is not loaded; 10 more finish it, the preload object
        // is gone and the saved description is shown.
        Run(45);
        Assert.Null(GameObject.Find("desc"));
        Run(10);
        Assert.Equal("location1", SceneManager.GetActiveScene().name);
        Assert.Null(Object.FindObjectOfType<PRELOAD>());
        Assert.Equal("Тёмный лес", GameObject.Find("desc").GetComponent<Text>().text);
        // Level 1 with 2 stars shows the first two of three star objects.
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("Star:6-1", 2);
        GameObject[] stars = { Obj("star"), Obj("star"), Obj("star") };
        foreach (GameObject star in stars) star.SetActive(false);
        With<SelectHP>(Obj("stars"), s => s.star = stars);
        Run();
        Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));

        // With prefs cleared, LoadDesc shows its own fixed text instead of a saved description.
        PlayerPrefs.DeleteAll();
        Text fallback = Label();
        With<LoadDesc>(fallback.gameObject);
        Run();
        Assert.Equal("Читерство чувствую я ", fallback.text);
    }
}
