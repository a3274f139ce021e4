/*
 * Tests the persistent stats object. It should load saved money and the bullet and skin catalogues
 * at startup, keep a single instance across scene reloads, and write money and kill counts back to
 * PlayerPrefs. A second test checks that catalogue JSON round-trips and that isClear wipes saved
 * money.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class ProfileTests
{
    [Fact]
    public void StatsLoadsCataloguesKeepsMoneyAndSurvivesSceneLoads()
    {
        // Scene 0 holds the stats object and scene 1 a label tagged statusText, which is expected
        // to show the loaded money.
        Reset((0, () => { StatsObject(); }), (1, () => Label("money", tag: "statusText")));
        // Money is stored before scene 0 loads so the stats object reads 120 when it starts.
        PlayerPrefs.SetInt("money", 120);
        SceneManager.LoadScene(0);
        Run();
        statsSystem stats = statsSystem.Inst;

        Assert.Equal(120, stats.money);
        Assert.Equal(3, BulletSetings.bulletList.Count);
        Assert.Equal(35, BulletSetings.bulletList[2].bulletDesc.damage);
        Assert.Equal(50, SkinSettings.herosList[1].skinDesc.hp);
        Assert.True(Advertisement.IsReady("rewardedVideo"));

        SceneManager.LoadScene(1);
        Assert.Equal("120", GameObject.FindGameObjectWithTag("statusText").GetComponent<Text>().text);
        SceneManager.LoadScene(0);
        Run();
        // Reloading scene 0 brings another stats object; these asserts require the first instance
        // to survive and the extra one to be gone.
        Assert.Same(stats, GameObject.FindGameObjectsWithTag("statsObject")[0].GetComponent<statsSystem>());
        Assert.Single(GameObject.FindGameObjectsWithTag("statsObject"));

        stats.addMoney(30);
        stats.addEnemy();
        stats.addEnemy();
        // saveMoney on a fresh textUpdate must write the current money, 120 plus 30 = 170, to
        // PlayerPrefs.
        new GameObject().AddComponent<textUpdate>().saveMoney();
        Assert.Equal(170, PlayerPrefs.GetInt("money"));
        Assert.Equal(2, stats.statistic["killMonster"]);

        // Console output is captured in a StringWriter and the original writer restored before
        // asserting on the printed catalogue JSON.
        TextWriter console = Console.Out, log = new StringWriter();
        Console.SetOut(log);
        BulletSetings.SaveSettings(0);
        SkinSettings.SaveSettings(0);
        Console.SetOut(console);
        Assert.Contains("\"nameItem\":\"Ледяная стрела\"", log.ToString());
        Assert.Contains("\"desc\":\"Рыцарь в доспехах\"", log.ToString());
    }
}

public class CatalogueTests
{
    [Fact]
    public void JsonHelperRoundTripsACatalogueAndIsClearWipesPrefs()
    {
        BulletDesc[] items = JsonHelper.FromJson<BulletDesc>(Data("bullets.json"));
        // Pretty-printed output parsed again must give equal items, so ToJson and FromJson agree
        // on the format.
        Assert.Equal(items, JsonHelper.FromJson<BulletDesc>(JsonHelper.ToJson(items, true)));
        Reset();
        PlayerPrefs.SetInt("money", 70);
        // With isClear set before the first frame, the stored 70 must be dropped and money starts
        // at 0.
        StatsObject().isClear = true;
        Run();
        Assert.Equal(0, statsSystem.Inst.money);
    }
}
