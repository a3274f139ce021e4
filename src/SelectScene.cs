/*
 * Builds a sideways-scrolling list of location cards for level selection, sells locations for
 * money and stars, and loads the chosen one. Location i maps to the scene at build index
 * idLevelStart + i. Locations with no such scene are still shown but cannot be started. Start
 * creates one card per location, restores bought flags from PlayerPrefs and calls moving once.
 * moving shifts all cards and makes the card near the centre current, updating the arrow and start
 * buttons. useButton buys the current location or, if it is already bought, calls loadLevel to
 * store the choice and load scene 3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class Location
{
    public Sprite background;
    public string nameLocation;
    public string descLocation;
    public bool buying;
    public int money;
}
public class SelectScene : MonoBehaviour
{
    /// <summary>
    /// Build index of location 0's scene.
    /// </summary>
    public static int idLevelStart = 6;
    public int countScene;
    public GameObject button, listMenu;
    /// <summary>
    /// Index of the current card, set by moving.
    /// </summary>
    public int idlevel;
    List<GameObject> sceneList = new List<GameObject>();
    [SerializeField]
    public List<Location> location;
    Vector3 scale;
    public Vector3 deltaS = Vector3.zero;
    public Color[] colors;
    public Button leftButton, rightButton, startButton;
    public Sprite sprStart, sprBuy;
    public void MainMen()
    {
        SceneManager.LoadScene(0);
    }
    void Start()
    {
        // location needs at least countScene entries.
        colors = new Color[countScene];
        for (int i = 0; i < countScene; i++)
        {
            // Stored as the string True or False under "buying" plus the index; the Inspector
            // value is the default when nothing is stored.
            location[i].buying = bool.Parse(PlayerPrefs.GetString("buying" + i, location[i].buying.ToString()));
            GameObject a = Instantiate(button);
            a.transform.SetParent(listMenu.transform);
            RectTransform r = a.GetComponent<RectTransform>();
            a.transform.localScale = button.transform.localScale;
            // Cards are spaced 591 times the card's x scale apart. The full scale is read here,
            // before every card after the first is halved.
            float w = r.localScale.x * 591;
            scale = r.localScale;
            r.anchoredPosition = new Vector2(w * i, 0);
            buttonControl b = a.GetComponent<buttonControl>();
            b.selectScene = this;
            a.GetComponent<Button>().onClick.RemoveAllListeners();
            // Listeners from the prefab are cleared so that a click only calls the card's mov.
            a.GetComponent<Button>().onClick.AddListener(() => { a.GetComponent<buttonControl>().mov();});
            if (i >= 1)
                r.localScale = new Vector3(r.localScale.x * 0.5f, r.localScale.y * 0.5f);
            colors[i] = new Color(1f, 1f, 1f);
            // A card whose scene is not in the build keeps a transparent background and shows no
            // price.
            if(SceneManager.sceneCountInBuildSettings > idLevelStart + i)
            {
                a.GetComponentsInChildren<Image>()[1].color = colors[i];
                b.background.sprite = location[i].background;
                b.nameLocation.text = location[i].nameLocation;
                b.zamokSpr.color = colors[i];
                a.GetComponentsInChildren<Text>()[0].text = "Цена:" + location[i].money;
            }
            else
            {
                b.background.color = new Color(0,0,0,0);

            }
            if(b.starText)
            {
                int sum = 0;
                // Sums stars 0 to 6 saved for the scene one before this location's scene. The card
                // shows how many of 10 are still needed, never below zero; for example, a sum of 7
                // shows 3.
                for (int j = 0; j < 7; j++)
                {
                    if (i == 1) print(sum);
                    sum += PlayerPrefs.GetInt("Star:"+ (idLevelStart+ (i-1) )+"-"+ j, 0);
                }
                b.starText.text = Mathf.Max(0,10- sum).ToString();
            }
            // The lock stays visible until the location is bought.
            a.GetComponentInChildren<buttonControl>().zamok.gameObject.SetActive(!location[i].buying);
            sceneList.Add(a);
        }
            // A zero shift runs only the centre check, so the card at x 0 becomes current at
            // start.
            moving(new Vector3(0f,0f,0f));
    }
    public void useButton()
    {
        // The first press on an unbought card pays its price, plays the lock's break animation,
        // saves the flag and restores the start sprite. Later presses load the level.
        if (location[idlevel].buying)
        {
            loadLevel();
        }
        else
        {
            location[idlevel].buying = true;
            statsSystem.Inst.subMoney(location[idlevel].money);
            sceneList[idlevel].GetComponentsInChildren<Animator>()[0].SetTrigger("break");
            PlayerPrefs.SetString("buying" + idlevel, true.ToString());
            startButton.GetComponent<Image>().sprite = sprStart;
            sceneList[idlevel].GetComponent<buttonControl>().background.color = colors[idlevel];
            // Starting is enabled only if the scene exists in the build.
            startButton.interactable = SceneManager.sceneCountInBuildSettings > idLevelStart + idlevel;
            }
        }
    public void loadLevel()
    {
        // Stores the chosen build index in statsSystem and the description in PlayerPrefs before
        // loading scene 3.
        if (idLevelStart + idlevel < SceneManager.sceneCountInBuildSettings)
        {
            statsSystem.Inst.currentScene = idlevel + idLevelStart;

            PlayerPrefs.SetString("descLocation", location[idlevel].descLocation);
            PlayerPrefs.Save();
            SceneManager.LoadScene(3);
        }
    }
    bool isTryBuy(int i)
    {
        // Buying needs enough money and zero stars still required. The count is parsed from the
        // card's star text, so that text must exist.
        int t = int.Parse(sceneList[i].GetComponent<buttonControl>().starText.text);
        return statsSystem.Inst.money>= location[i].money && t == 0;
    }
    public void moving(Vector3 delta)
    {
        // Stops scrolling right while the current card is the last one, and left once the first
        // card is right of 0.
        if (delta.x > 0&&idlevel>=sceneList.Count-1)
        {
            return;
        }
        if(delta.x < 0)
        {
            Vector2 a = sceneList[0].GetComponent<RectTransform>().anchoredPosition;
            if (a.x > 0) return; 
        }
        for (int i = 0; i < countScene; i++)
        {
            RectTransform r = sceneList[i].GetComponent<RectTransform>();
            buttonControl b = sceneList[i].GetComponent<buttonControl>();

            // Cards move opposite to the drag, 1.25 units per unit; for example, a delta of 100
            // shifts every card 125 to the left.
            r.anchoredPosition = new Vector3(r.anchoredPosition.x - delta.x * 1.25f, r.anchoredPosition.y);
            // A card with x between -150 and 100 becomes current at full size, and the rest are
            // shown at half brightness and half scale. If no card is in range, idlevel keeps its
            // old value.
            if ((int)r.anchoredPosition.x > -150 && r.anchoredPosition.x < 100)
            {
                leftButton.interactable = i != 0;
                rightButton.interactable = i != countScene - 1;
                idlevel = i;
                sceneList[i].GetComponentsInChildren<Image>()[1].color = colors[i]*new Color(1, 1, 1);
                if (SceneManager.sceneCountInBuildSettings > idLevelStart + i)
                    b.background.color = colors[i] * new Color(1, 1, 1);
                if (!location[i].buying)
                {
                    startButton.GetComponent<Image>().sprite = sprBuy;
                    b.zamokSpr.color = colors[i] * new Color(1, 1, 1);
                    if(SceneManager.sceneCountInBuildSettings > idLevelStart + i)
                    b.background.color = colors[i] * new Color(0.5f, 0.5f, 0.5f);
                }
                else
                {
                    startButton.GetComponent<Image>().sprite = sprStart;

                }
                // Start is enabled for an unbought card the player can afford and has all stars
                // for, or for a bought card whose scene exists.
                startButton.interactable = (!location[i].buying && isTryBuy(i)) || (location[i].buying && SceneManager.sceneCountInBuildSettings > idLevelStart + i); 
                r.localScale = new Vector3(scale.x, scale.y);
            }
            else
            {
                sceneList[i].GetComponentsInChildren<Image>()[1].color = colors[i] * new Color(0.5f, 0.5f, 0.5f);
                if (SceneManager.sceneCountInBuildSettings > idLevelStart + i)
                    b.background.color = colors[i] * new Color(0.5f, 0.5f, 0.5f);
                else
                    if (b.zamokSpr)
                    b.zamokSpr.color = colors[i] * new Color(0.5f, 0.5f, 0.5f);
                r.localScale = new Vector3(scale.x * 0.5f, scale.y * 0.5f);
            }
        }

    }
    public void Move(bool left)
    {
        if (left)
        {
            // moving disables the arrows at the first and last card, which keeps idlevel - 1 and
            // idlevel + 1 in range; the neighbour's mov does the scrolling.
            sceneList[idlevel - 1].GetComponent<buttonControl>().mov();
        }
        else
        {
            sceneList[idlevel + 1].GetComponent<buttonControl>().mov();
        }
    }
}
