using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;

/// <summary>
/// Holds the player's money and kill count in one object that survives scene loads. The first
/// instance with isPlayer set becomes Inst and may wipe PlayerPrefs. It then loads bullet and hero
/// settings, restores money, and rebinds the money label on each scene load; later isPlayer
/// instances destroy themselves. Only Inst saves money changes to PlayerPrefs. saveMoney converts
/// kills to money at 10 each.
/// </summary>
public class statsSystem : MonoBehaviour{

	[SerializeField]
	public int money{get; private set;}
	public Text statsText;
	public bool isPlayer, isClear;
	public string[] list1;
	public static statsSystem Inst;
    public int idscreeshoot;
    public Dictionary<string, int> statistic = new Dictionary<string, int>();

	public TextAsset bulletDesc;
	public TextAsset heroesDesc;
	public int currentScene;

	public GameObject[] bulletSprite;

    public string nameItem;

	// Use this for initialization

	void Start()
    {
	    if (isPlayer)
	    {
	        if(Inst != null)
	        {
	            // Если вы перезапустили игру то ей уже статсчение сохранятсья не будет.
	            Destroy(gameObject);
	            // Returning here keeps the duplicate from running the settings loads again, which
	            // would re-add existing skin ids.
	            return;
	        }
	        else
	        {

	            if (isClear) {
	                PlayerPrefs.DeleteAll();

	    }
			BulletSetings.LoadSettings (bulletDesc.text,bulletSprite);
			SkinSettings.LoadSettings (heroesDesc.text);



	        // Falls back to the current money value when nothing is saved.
	        money = PlayerPrefs.GetInt("money", money);
	        Inst = this;
            Advertisement.Initialize("GAME_ID_PLACEHOLDER", false);
            Advertisement.debugMode = true;
	        DontDestroyOnLoad(this);

	        SceneManager.sceneLoaded += loadScene;

	        }
	    }
	    if (statsText != null)
	    {
	        statsText.text = money.ToString();
	    }

	}
    
	void loadScene(Scene arg0, LoadSceneMode arg1)
	{
		// If the new scene has no object tagged statusText, the old reference stays. Unity's bool
		// test on a destroyed Text then skips the update.
		GameObject text = GameObject.FindGameObjectWithTag ("statusText");

		if (text != null) {
			statsText = text.GetComponent<Text> ();
		}



		if (statsText) {
			statsText.text = money.ToString ();
		}
	}

    public void addStats(string name)
    {
        int value;
        // TryGetValue leaves value at 0 for a new name, so the first call stores 1.
        statistic.TryGetValue(name, out value);
        statistic[name] = value + 1;
    }

    public void subMoney(int money)
    {
		setMoney (this.money - money);
    }

    public void addMoney(int money)
    {
		setMoney (this.money + money);
    }
    public void setMoney(int money)
    {
		this.money = money;
        if(Inst == this)
        {
            if (statsText)
            {
                statsText.text = money.ToString();
            }
			PlayerPrefs.SetInt("money", money);
            PlayerPrefs.Save();
        }
    }

	public int enemy{ get; private set;}
	public void addEnemy(){
		addStats ("killMonster");
		enemy++;
	}

	public void saveMoney(){
		if (Inst == this) {
			// For example, 7 kills add 70. The counter resets even when this instance is not Inst.
			setMoney (money + enemy * 10);
		}
		enemy = 0;
	}

    public void OnDestroy()
    {
    }
}
