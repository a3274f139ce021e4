/*
 * Adds player-level behaviour on top of HealthSystemAI: lives, a health bar sized from hp, pause
 * control, and a rewarded video ad that either revives the player or grants a random gift. When hp
 * runs out, the base class calls the overridden damage(). That call spends a life, plays the death
 * animation and sounds, sets the ad up for revival and fires onNoHp. After the ad, adResult reads
 * TypeAd to pick revival or gift, and resets TypeAd to Gift after a revival. Instance searches the
 * scene until Start assigns it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class HealthSystem : HealthSystemAI
{
    public enum TYPEAD
    {
        Health,Gift
    }
    public AudioClip fall, revange;
    public int maxLive;
    public GameObject HealthSprite;
    GameObject[] healthSprites;
    public int live;
    public RectTransform hpLive;
    public GameObject winScore, player, gameOver, revengeButton, panelForHealth;
    public static int Money;
    bool isAdd;
    public bool isRemove;
    /// <summary>
    /// Decides what a finished ad rewards; damage() switches it to Health.
    /// </summary>
    public TYPEAD TypeAd = TYPEAD.Gift;
    static HealthSystem _instance;
    public UnityEvent onNoHp;
    public void changePauseState(bool pause)
    {
        MenuSystem.isPause = pause;
        if (MenuSystem.isPause)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }
    public static HealthSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<HealthSystem>();
            }

            return HealthSystem._instance;
        }

    }
    // Use this for initialization
    void Start()
    {
        _instance = this;
        changePauseState(false);
        // Money is static, so it is zeroed at each level start; CoinsSystem adds to it.
        Money = 0;
        live = maxLive;
    }
    public override void damage(float dmg)
    {
        // Damage is ignored unless isLife(false) on the player's moving component returns true.
        if (!player.GetComponent<moving>().isLife(false))
        {
            return;
        }
        base.damage(dmg);
    }
    protected override void changeHP()
    {
        // Width is the hp fraction of maxHPArmor times 375; for example, hp 50 of 100 gives 187.5.
        hpLive.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, hp / maxHPArmor * 100f * 3.75f);

    }
    IEnumerator ShowRewarded()
    {
        // Checks every 5 seconds until the rewardedVideo placement is ready.
        while (!Advertisement.IsReady("rewardedVideo"))
        {
            yield return new WaitForSeconds(5f);
        }

        var options = new ShowOptions { resultCallback = adResult };

        Advertisement.Show("rewardedVideo", options);


    }
    public GiftCode[] gifts;
    void adResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                if (TypeAd == TYPEAD.Health)
                {
                    restart();
                }
                else
                {
                    restart();
                }

                break;
            case ShowResult.Finished:

                if (TypeAd == TYPEAD.Health)
                {
                    TypeAd = TYPEAD.Gift;
                    // Revival restores one life, refills hp, hides the game-over and revenge UI,
                    // and plays the revival clip.
                    live++;
                    isRemove = true;
                    src.clip = revange;

                    hp = maxHPArmor;
                    gameOver.SetActive(false);
                    revengeButton.SetActive(false);
                    src.Play();
                }
                else
                {
                    winScore.gameObject.SetActive(true);

                    int id = 0;
                    // Walks gifts from last to first, rolling 0 to 100 for each and taking the
                    // first whose change beats the roll. If none hits, index 0 is given. For
                    // example, if the last gift has change 5, a roll of 3 on it wins that gift.
                    for (int i = gifts.Length-1; i >= 0; i--)
                    {
                        float rand = Random.Range(0f, 100f);
                        if (rand < gifts[i].change)
                        {
                            id = i;
                            break;
                        }
                    }
                    statsSystem.Inst.addMoney(gifts[id].money);

                    if(gifts[id].bullet>=0)
                    {
                        // Unlocks are saved as PlayerPrefs flags keyed by bullet or skin index; a
                        // negative index means the gift has none.
                        PlayerPrefs.SetInt("buy-bullet-" + gifts[id].bullet, 1);
                    }
                    if (gifts[id].skin >= 0)
                    {
                        PlayerPrefs.SetInt("buy-hero-" + gifts[id].skin, 1);
                    }
                }
                break;
            case ShowResult.Skipped:
                restart();
                break;
        }

    }
    public void ShowRewardedAd()
    {
        StartCoroutine(ShowRewarded());
    }
    public void next()
    {
        SceneManager.LoadScene(3);
    }
    public void restart()
    {
        changePauseState(false);
        // Unpauses first because Time.timeScale carries over into the reloaded scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void menu()
    {
        SceneManager.LoadScene(0);
    }
    protected override void damage()
    {
        // Called by the base when hp reaches zero, after the base has already refilled hp.
        live--;
        player.GetComponent<Animator>().SetBool("dead", true);
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        src.PlayOneShot(deadSound);
        TypeAd = TYPEAD.Health;
        onNoHp.Invoke();
        src.clip = fall;
        src.Play();

    }
}
